using System;
using System.Reflection;
using log4net;
using Microsoft.Win32;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Reads and writes values in other programs' registry keys (Outlook's options). Each value
    /// the add-in writes is recorded under its own key, so it is written only once.
    /// </summary>
    internal static class RegistryUtils
    {
        private const string SetByObvaroKey = @"Software\Daltedor\Harmony\SetByObvaro";
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static object GetRegistryValue(RegistryKey root, string key, string valueName)
        {
            using (var k = root.OpenSubKey(key, false))
                return k != null ? k.GetValue(valueName) : null;
        }

        public static bool IsRegistryValueSetByObvaro(RegistryKey root, string key, string valueName)
        {
            using (var marks = root.OpenSubKey(SetByObvaroKey, false))
                return marks != null && marks.GetValue(MarkName(key, valueName)) != null;
        }

        /// <summary>
        /// Returns false when the value could not be written.
        /// </summary>
        public static bool SetRegistryValue(RegistryKey root, string key, string valueName, object value, RegistryValueKind kind, bool markAsSetByObvaro)
        {
            try
            {
                using (var k = root.CreateSubKey(key))
                    k.SetValue(valueName, value, kind);
                if (markAsSetByObvaro)
                    using (var marks = root.CreateSubKey(SetByObvaroKey))
                        marks.SetValue(MarkName(key, valueName), 1, RegistryValueKind.DWord);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Failed setting {0}\\{1}", key, valueName), e);
                return false;
            }
        }

        private static string MarkName(string key, string valueName)
        {
            return key + "\\" + valueName;
        }
    }
}
