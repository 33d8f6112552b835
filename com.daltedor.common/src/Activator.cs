using com.daltedor.settings;
using org.eclipse.core.net.proxy;
using org.eclipse.core.runtime.preferences;
using org.osgi.framework;
using Level = java.util.logging.Level;

namespace com.daltedor.common
{
    /// <summary>
    /// Plug-in class of com.daltedor.common. On start it lets the native fragment set up the settings provider,
    /// locale and crypto providers (NativeFragmentStartup); it gives access to the settings, the bundle's
    /// preferences and the Eclipse proxy service.
    /// </summary>
    public class Activator : org.eclipse.ui.plugin.AbstractUIPlugin
    {
        public const string PLUGIN_ID = "com.daltedor.common";

        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger("com.daltedor.common.Activator");

        private static Activator plugin;
        private static ISettingsProvider _settingsProvider;
        private static ISettingsProvider _registryHKLM;

        public Activator()
        {
        }

        public override void start(BundleContext context)
        {
            base.start(context);
            plugin = this;
            new NativeFragmentStartup().onActivatorStart(this);
        }

        public override void stop(BundleContext context)
        {
            plugin = null;
            base.stop(context);
        }

        public static Activator getDefault()
        {
            return plugin;
        }

        public static ISettingsProvider getSettingsProvider()
        {
            return _settingsProvider;
        }

        /// <summary>The engine's settings, for the configuration elements too (the add-in's start set them to the same keys).</summary>
        /// <param name="provisioned">whether provisioned (machine) settings are merged in</param>
        public static void setSettingsProvider(ISettingsProvider provider, bool provisioned)
        {
            _settingsProvider = provider;
            com.daltedor.configurations.BaseConfigurationElement.InitializeSettingsProvider(provider, provisioned);
        }

        public static void setRegistryHKLM(ISettingsProvider settings)
        {
            _registryHKLM = settings;
        }

        /// <summary>The instance-scope preferences of this plug-in.</summary>
        public static IEclipsePreferences getPreferences()
        {
            return new InstanceScope().getNode(PLUGIN_ID);
        }

        public static IProxyService getProxyService()
        {
            BundleContext context = plugin?.getBundle()?.getBundleContext();
            if (context == null) return null;
            ServiceReference reference = context.getServiceReference("org.eclipse.core.net.proxy.IProxyService");
            return reference == null ? null : (IProxyService)context.getService(reference);
        }

        /// <summary>True when the system (Windows) proxy settings apply, or no proxy service is there.</summary>
        public static bool useNetProxySettings()
        {
            IProxyService service = getProxyService();
            return service == null || (service.isProxiesEnabled() && service.isSystemProxiesEnabled());
        }

        /// <summary>The proxy the proxy service chooses for the url, or null for a direct connection.</summary>
        public static IProxyData getProxyData(java.net.URL url)
        {
            IProxyService service = getProxyService();
            if (service == null) return null;
            IProxyData[] proxies = service.select(new java.net.URI(url.toString()));
            return proxies == null || proxies.Length == 0 ? null : proxies[0];
        }

        /// <summary>Stops the started com.daltedor plug-ins, last started first (the host process goes on running).</summary>
        public static void stopRegisteredPlugins()
        {
            BundleContext context = plugin?.getBundle()?.getBundleContext();
            if (context == null) return;
            Bundle[] bundles = context.getBundles();
            for (int i = bundles.Length - 1; i >= 0; i--)
            {
                Bundle bundle = bundles[i];
                string name = bundle.getSymbolicName();
                if (name == null || !name.StartsWith("com.daltedor.") || bundle.getState() != Bundle.ACTIVE) continue;
                try
                {
                    bundle.stop();
                }
                catch (System.Exception e)
                {
                    Log.log(Level.WARNING, "Cannot stop " + name, e);
                }
            }
        }
    }
}
