/*
 * Sets up registry-backed native services when a plugin activator starts. onActivatorStart
 * installs merged user and provisioned registry settings and HKLM settings on Activator, fixes the
 * LCID used for regional culture and text formatting, and registers DES and Shell32-based crypto
 * providers. getRegBoolValue reads a boolean registry preference and falls back to a default.
 */
using System;

using ca.beq.util.win32.registry;
using com.daltedor.common.win32.prefs;
using com.daltedor.common.win32;
using com.daltedor.common.settings;
using com.daltedor.settings;
using com.daltedor.utils;
using org.eclipse.core.runtime;

namespace com.daltedor.common
{
    public class NativeFragmentStartup : FragmentHostStartup
    {
#pragma warning disable 169

        private static java.util.logging.Logger Log;

#pragma warning restore 169

        
        static NativeFragmentStartup()
        {
            Log = java.util.logging.Logger.getLogger(typeof(NativeFragmentStartup).FullName);
        }

        public NativeFragmentStartup()
        {
        }

        public static bool getRegBoolValue(string valueName, bool defaultVal)
        {
            // The first value found wins: the user node, then the system node, then defaultVal.
            var value = RegistryPreferences.userRoot.getBoolean(valueName, RegistryPreferences.systemRoot.getBoolean(valueName, defaultVal));
            return value;
        }

        public virtual void onActivatorStart(Plugin activator)
        {
            // Provisioned settings are merged in only for enterprise builds or outside an embedded
            // window; useProvisioned also passes that choice to setSettingsProvider.
            var useProvisioned = !JUIUtil.ENTERPRISE && JUIUtil.EMBEDDED_WINDOW ? 0 : 1;
            // When useProvisioned is 0, MergedSettings receives null in place of the provisioned
            // source, so only the user registry settings take part.
            var registryPreferences = useProvisioned == 0 ? null : new ProvisionedRegistrySettings();
            var mergedSettings = new MergedSettings(new UserRegistrySettings(), registryPreferences);
            Activator.setSettingsProvider(mergedSettings, useProvisioned != 0);
            // ClassInit runs before the first RegistrySettings instance is built on the next line,
            // and that HKLM instance uses an empty key path under its root.
            com.daltedor.common.settings.RegistrySettings.ClassInit();
            Activator.setRegistryHKLM(new com.daltedor.common.settings.RegistrySettings(RootKey.__n342a65885e25447c31c7b416, ""));
            JUIUtil.LCID = CultureUtils.getCurrentThreadLCID();
            var lcid = JUIUtil.LCID;
            // Outside IKVM, the thread LCID is replaced by the shell's user LCID, or by 0 when the
            // Shell32 library is not loaded; under IKVM the thread value is kept.
            if (!JUIUtil.IKVM)
            {
                lcid = !Shell32Wrapper.libraryLoaded ? 0 : (int)Shell32Wrapper.GetUserLCID();
            }
            // Culture and text locale are both set from the same lcid, so they stay consistent.
            CultureUtils.setRegionalCulture(lcid);
            JTextUtil.setRegionalLocale(lcid);
            // Each of the three provider slots gets one implementation, and the last two are
            // backed by Shell32.
            CryptoProviders.DES.registerProvider(new DesEncrypter());
            CryptoProviders.DPAPI.registerProvider(new Shell32CryptoProvider());
            CryptoProviders.alb.registerProvider(new Shell32CryptoProviderWithEntropy());
        }
    }
}
