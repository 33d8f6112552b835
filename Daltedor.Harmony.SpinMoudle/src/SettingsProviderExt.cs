using com.daltedor.settings;
using com.daltedor.utils;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// Reads a value given as "key\name" from a settings provider.
    /// </summary>
    static class SettingsProviderExt
    {
        public static bool getValue(ISettingsProvider provider, string path, bool defaultValue)
        {
            int split = path.LastIndexOf('\\');
            string value = split < 0 ? provider.getValue(path) : provider.getProperty(path.Substring(0, split), path.Substring(split + 1));
            return value.IsTrue(defaultValue);
        }
    }
}
