using System.Configuration;
using System.Diagnostics;

namespace Daltedor.Harmony.Preferences
{
    /// <summary>
    /// The add-in's proxy settings (Preferences, Network): how to connect, the manual proxies, the
    /// hosts reached directly and the proxy credentials. Saved in the user's settings file;
    /// saving raises SettingsSaving, on which the add-in rebuilds its proxy.
    /// </summary>
    public sealed partial class ProxySettings : ApplicationSettingsBase
    {
        private static readonly ProxySettings defaultInstance = (ProxySettings)Synchronized(new ProxySettings());

        public static ProxySettings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("UseIESettings")]
        public ProxySettingsType ProxySettingsType
        {
            get { return (ProxySettingsType)this["ProxySettingsType"]; }
            set { this["ProxySettingsType"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseHttpProxyForSSL
        {
            get { return (bool)this["UseHttpProxyForSSL"]; }
            set { this["UseHttpProxyForSSL"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string HttpProxy
        {
            get { return (string)this["HttpProxy"]; }
            set { this["HttpProxy"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("8080")]
        public ushort httpProxyPort
        {
            get { return (ushort)this["httpProxyPort"]; }
            set { this["httpProxyPort"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string HttpsProxy
        {
            get { return (string)this["HttpsProxy"]; }
            set { this["HttpsProxy"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("8080")]
        public ushort httpsProxyPort
        {
            get { return (ushort)this["httpsProxyPort"]; }
            set { this["httpsProxyPort"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SocksProxy
        {
            get { return (string)this["SocksProxy"]; }
            set { this["SocksProxy"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1080")]
        public ushort SocksProxyPort
        {
            get { return (ushort)this["SocksProxyPort"]; }
            set { this["SocksProxyPort"] = value; }
        }

        /// <summary>
        /// Comma-separated hosts that are reached without the proxy.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string NonProxyHosts
        {
            get { return (string)this["NonProxyHosts"]; }
            set { this["NonProxyHosts"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyAuthUser
        {
            get { return (string)this["ProxyAuthUser"]; }
            set { this["ProxyAuthUser"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyAuthPassword
        {
            get { return (string)this["ProxyAuthPassword"]; }
            set { this["ProxyAuthPassword"] = value; }
        }
    }
}
