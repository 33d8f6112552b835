/*
 * Runs a pending settings upgrade once. When the settings are flagged, Upgrade is tried and any
 * failure is only logged, then the flag is cleared and saved. Errors while reading the flag or
 * saving are logged and, unless suppressed, rethrown as CorruptedConfigurationException.
 */
using System;
using System.Reflection;
using log4net;
using Daltedor.Settings;

namespace Daltedor.Utils
{
    public static class IUpgradeableSettingsExt
    {
        public static void CheckForUpgrade(this IUpgradeableSettings settings)
        {
            CheckForUpgrade(settings, true);
        }

        public static void CheckForUpgrade(this IUpgradeableSettings settings, bool rethrow)
        {
            try
            {
                if (settings.CallUpgrade)
                {
                    try
                    {
                        settings.Upgrade();
                    }
                    catch
                    {
                        Log.ErrorFormat("Upgrading {0} failed. Previous settings will be removed.", settings.GetType().FullName);
                    }

                    // The flag is cleared even after a failed upgrade, so the upgrade is not tried
                    // again on the next check.
                    settings.CallUpgrade = false;
                    settings.Save();
                }
            }
            catch (Exception ex)
            {
                LogMethods.Error(Log, ex, "Settings is corrupted.");

                if (rethrow)
                    throw new CorruptedConfigurationException("Error while reading user.config file", ex);
            }
        }

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
