using System.Collections.Generic;
using com.daltedor.configurations;

namespace Daltedor.Harmony.AddIn
{
    internal partial class SettingsTracker
    {
        /// <summary>
        /// Reports the settings an administrator provisioned, as changes are reported.
        /// </summary>
        private void TrackProvisionedPrefa(IEnumerable<BaseConfigurationElement> prefs)
        {
            foreach (var pref in prefs)
                if (pref.getProvisionedValue() != null)
                    OnChange(pref);
        }
    }
}
