using System;
using System.Linq;
using Microsoft.Win32;

namespace Daltedor.Harmony.Config
{
    /// <summary>
    /// Manages registry access to Harmony's product reg. path.
    /// </summary>
    public class RegistryManager
    {
        /// <summary>
        /// product registry path
        /// </summary>
        private const string ProductRegistryPath = @"Software\Daltedor";

        /// <summary>
        /// preferences registry path. maintains a set of String values which represent Harmony's various preferences settings.
        /// </summary>
        private const string PreferencesPath = @"Software\Daltedor\Prefs";

        /// <summary>
        /// wrapper for the preferences reg. key.
        /// </summary>
        private static readonly RegistryKey PreferencesKey;
        private static readonly RegistryKey PreferencesKeyLM;

        /// <summary>
        /// RegistryManager static constructor - initializes PreferencesKey
        /// </summary>
        static RegistryManager()
        {
            try
            {
                PreferencesKey = Registry.CurrentUser.OpenSubKey(PreferencesPath);
                PreferencesKeyLM = Registry.LocalMachine.OpenSubKey(PreferencesPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the value of the preference by key
        /// </summary>
        /// <param name="name">key</param>
        /// <param name="defaultValue">in case preference was not found, this value will be returned</param>
        /// <returns>preference value if preference found in 'PreferencesKey' and 'PreferencesKeyLM'. returns default if nither.</returns>
        public static string GetValue(string name, string defaultValue)
        {
            return GetValue(name, false, defaultValue);
        }


        /// <summary>
        /// sets the preferences value in the registry
        /// </summary>
        /// <param name="keyName">subkey of the used preferences registry path</param>
        /// <param name="value">subkey value to set</param>
        public static void SetValue(string keyName,
                                     string value)
        {
            string keyPath = string.Format("{0}\\{1}\\{2}", Registry.CurrentUser.Name, PreferencesPath, keyName);

            // saves the key to the HKEY_CURRENT_USER Prefs key
            Registry.SetValue(keyPath, "", value);
        }

        public static void SetPrefKeyValue(string keyName, string value)
        {
            string keyPath = string.Format("{0}\\{1}", Registry.CurrentUser.Name, PreferencesPath);

            Registry.SetValue(keyPath, keyName, value);
        }

        public static string GetPrefKeyValue(string valueName, string defaultValue)
        {
            return PreferencesKey == null ? defaultValue : PreferencesKey.GetValue(valueName, defaultValue) as string;
        }

        /// <summary>
        /// gets the value of the preference by key
        /// </summary>
        /// <param name="name">key</param>
        /// <param name="userOnly">whether to ignore HKEY_LOCAL_MACHINE's preference setting</param>
        /// <param name="defaultValue">default value (returned when preference not found)</param>
        /// <returns>preference value</returns>
        public static string GetValue(string name, bool userOnly, string defaultValue)
        {
            // first get from local user (HKEY_CURRENT_USER)
            var value = GetValue(PreferencesKey, name, defaultValue);

            // then get from global (HKEY_LOCAL_MACHINE) (if not 'userOnly')
            if (value == null && !userOnly)
            {
                value = GetValue(PreferencesKeyLM, name, defaultValue);
            }

            // set default if not found
            if (value == null)
            {
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// gets the value of the preference by key
        /// </summary>
        /// <param name="prefKey">user or global (HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE)</param>
        /// <param name="subKey">key</param>
        /// <param name="defaultValue">default value (returned when preference not found)</param>
        /// <returns>preference value</returns>
        private static string GetValue(RegistryKey prefKey, string subKey, string defaultValue)
        {
            // validate prefKey
            if (null == prefKey)
                return null;

            // get user or global (HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE) preferences
            using (RegistryKey key = prefKey.OpenSubKey(subKey))
            {
                // validate key was retrieved
                if (null == key)
                    return null;

                // get key's value / set default if not found
                string value = key.GetValue(string.Empty, null) as string;
                key.Close();

                // validate  value was retrieved
                if (value == null)
                    return null;

                // return value (as string)
                return value.ToString();
            }
        }
    }

}
