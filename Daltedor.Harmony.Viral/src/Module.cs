using System;
using System.Globalization;
using com.daltedor.configurations;
using com.daltedor.settings;

namespace Daltedor.Harmony.Viral
{
    /// <summary>
    /// The invite-friends part. Its per-user state (such as the next reminder time) is kept as
    /// properties of the add-in's "Viral" key under Software\Daltedor\Harmony, through the
    /// settings provider.
    /// </summary>
    public class Module
    {
        internal const string StateKey = "Viral";

        internal static ISettingsProvider State
        {
            get { return BaseConfigurationElement.MainProvider.createProvider(RegistryRootKeys.HKEY_DEFAULT, @"Software\Daltedor\Harmony"); }
        }

        /// <summary>
        /// The stored date, or defaultValue when none is stored or the stored text is not a date.
        /// </summary>
        public static DateTime GetRegDate(string name, DateTime defaultValue)
        {
            DateTime value;
            var text = State.getProperty(StateKey, name);
            return text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value)
                ? value : defaultValue;
        }

        public static void SetRegDate(string name, DateTime value)
        {
            State.setProperty(StateKey, name, value.ToString("o", CultureInfo.InvariantCulture));
        }
    }
}
