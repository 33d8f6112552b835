namespace Daltedor.Harmony.Preferences
{
    /// <summary>
    /// UseIESettings is first and therefore the default.
    /// </summary>
    public enum ProxySettingsType
    {
        UseIESettings,
        Direct,
        UseManual,

        // Other names the callers use.
        Default = UseIESettings,
        OSProxyConfig = UseIESettings,
        DirectConnection = Direct,
        Fix = UseManual,
        ManualProxyConfig = UseManual
    }
}
