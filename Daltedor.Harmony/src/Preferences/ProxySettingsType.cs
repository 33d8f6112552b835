/*
 * Proxy mode choices; UseIESettings is 0, so it is the default value.
 */
namespace Daltedor.Harmony.Preferences
{
    public enum ProxySettingsType
    {
        UseIESettings,
        Direct,
        UseManual,

    }
}
