/*
 * Registers default values for three preference keys: initializeDefaultPreferences fetches the
 * preference store through the shared Activator instance and sets a boolean, a choice and a string
 * default there.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.core.runtime.preferences;
using org.eclipse.jface.preference;
using j = global::java;

namespace com.daltedor.sharepoint.preferences.preferences
{
    public class PreferenceInitializer : AbstractPreferenceInitializer
    {
        [LineNumberTable(11)]
        public PreferenceInitializer()
            : base()
        {
        }

        [LineNumberTable(new byte[] {159, 137, 66, 108, 109, 113, 115})]
        public override void initializeDefaultPreferences()
        {
            IPreferenceStore preferenceStore = Activator.getDefault().getPreferenceStore();
            // setDefault only fills the default layer, so a value the user has already stored
            // still takes precedence over these.
            preferenceStore.setDefault("booleanPreference", true);
            preferenceStore.setDefault("choicePreference", "choice2");
            preferenceStore.setDefault("stringPreference", "Default value");
        }
    }
}
