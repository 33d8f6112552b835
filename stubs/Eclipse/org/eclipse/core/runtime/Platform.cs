// Stand-in for org.eclipse.core.runtime.Platform (Eclipse runtime): static access to the running platform.
using org.eclipse.core.@internal.runtime;
using org.eclipse.osgi.service.datalocation;
using org.osgi.framework;

namespace org.eclipse.core.runtime
{
    public sealed class Platform : java.lang.Object
    {
        private Platform() { }

        public static IAdapterManager getAdapterManager() => AdapterManager.getDefault();
        public static Bundle getBundle(string symbolicName) => InternalPlatform.getBundle(symbolicName);
        public static string[] getCommandLineArgs() => InternalPlatform.getCommandLineArgs();
        public static Location getConfigurationLocation() => InternalPlatform.getConfigurationLocation();
        public static IExtensionRegistry getExtensionRegistry() => InternalPlatform.getRegistry();
        public static Location getInstallLocation() => InternalPlatform.getInstallLocation();
        public static Location getInstanceLocation() => InternalPlatform.getInstanceLocation();
        public static Location getUserLocation() => InternalPlatform.getUserLocation();
        public static ILog getLog(Bundle bundle) => InternalPlatform.getLog(bundle);
        public static string getResourceString(Bundle bundle, string value) => InternalPlatform.getResourceString(bundle, value);

        /// <summary>The instance data area as a path.</summary>
        public static IPath getLocation() => new Path(InternalPlatform.toFile(getInstanceLocation().getURL()).getPath());
    }
}
