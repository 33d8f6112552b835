// Stand-in for org.eclipse.core.internal.runtime.InternalPlatform (Eclipse runtime): the state behind Platform:
// the data areas, the command line, the log and the running framework's bundles and registry.
// Areas come from osgi.install.area, osgi.configuration.area, osgi.user.area and osgi.instance.area (a file: URL,
// a path, or "@user.home/..." / "@user.dir/..."); unset, they are the application directory, <install>/configuration,
// user.home and <user.home>/workspace.
using System;
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.osgi.service.datalocation;
using org.osgi.framework;

namespace org.eclipse.core.@internal.runtime
{
    public sealed class InternalPlatform : java.lang.Object
    {
        private static readonly Dictionary<string, Location> _locations = new Dictionary<string, Location>();
        private static readonly Dictionary<long, ILog> _logs = new Dictionary<long, ILog>();
        private static string[] _commandLineArgs = new string[0];
        private static org.eclipse.osgi.framework.log.FrameworkLog _standaloneLog;
        private static IExtensionRegistry _emptyRegistry;

        private InternalPlatform() { }

        public static string[] getCommandLineArgs() => _commandLineArgs;
        public static void setCommandLineArgs(string[] args) { _commandLineArgs = args ?? new string[0]; }

        public static Location getInstallLocation() => location("osgi.install.area", () => AppDomain.CurrentDomain.BaseDirectory);
        public static Location getConfigurationLocation() => location("osgi.configuration.area", () => toFile(getInstallLocation().getURL()).getPath() + "/configuration");
        public static Location getUserLocation() => location("osgi.user.area", () => java.lang.System.getProperty("user.home"));
        public static Location getInstanceLocation() => location("osgi.instance.area", () => java.lang.System.getProperty("user.home") + "/workspace");

        private static Location location(string property, Func<string> defaultPath)
        {
            lock (_locations)
            {
                if (_locations.TryGetValue(property, out Location location)) return location;
                string value = java.lang.System.getProperty(property);
                // An area is a directory, so its URL ends with a slash whether or not it exists yet.
                string spec = toURL(new java.io.File(value == null ? defaultPath() : resolveArea(value))).toExternalForm();
                java.net.URL url = new java.net.URL(spec.EndsWith("/") ? spec : spec + "/");
                return _locations[property] = new org.eclipse.core.runtime.@internal.adaptor.BasicLocation(property, url);
            }
        }

        /// <summary>Resolves an area property value to a file-system path.</summary>
        public static string resolveArea(string value)
        {
            if (value.StartsWith("@user.home")) return java.lang.System.getProperty("user.home") + value.Substring("@user.home".Length);
            if (value.StartsWith("@user.dir")) return java.lang.System.getProperty("user.dir") + value.Substring("@user.dir".Length);
            if (value.StartsWith("file:")) return new Uri(value.StartsWith("file://") ? value : "file://" + value.Substring(5)).LocalPath;
            return value;
        }

        /// <summary>The file: URL of a file; a directory's URL ends with a slash.</summary>
        public static java.net.URL toURL(java.io.File file)
        {
            string path = file.getAbsolutePath().Replace('\\', '/');
            if (!path.StartsWith("/")) path = "/" + path;
            if (file.isDirectory() && !path.EndsWith("/")) path += "/";
            return new java.net.URL("file://" + path);
        }

        public static java.io.File toFile(java.net.URL url) => new java.io.File(new Uri("file://" + url.getPath()).LocalPath);

        public static ILog getLog(Bundle bundle)
        {
            lock (_logs)
            {
                if (!_logs.TryGetValue(bundle.getBundleId(), out ILog log)) _logs[bundle.getBundleId()] = log = new Log(bundle);
                return log;
            }
        }

        public static void log(IStatus status)
        {
            frameworkLog().log(toEntry(status));
        }

        private static org.eclipse.osgi.framework.log.FrameworkLog frameworkLog()
        {
            var framework = org.eclipse.osgi.framework.@internal.core.Framework.getCurrent();
            if (framework != null) return framework.getAdaptor().getFrameworkLog();
            lock (_logs) return _standaloneLog ?? (_standaloneLog = new org.eclipse.core.runtime.adaptor.EclipseLog());
        }

        private static org.eclipse.osgi.framework.log.FrameworkLogEntry toEntry(IStatus status)
        {
            IStatus[] children = status.getChildren();
            var entries = new org.eclipse.osgi.framework.log.FrameworkLogEntry[children.Length];
            for (int i = 0; i < children.Length; i++) entries[i] = toEntry(children[i]);
            return new org.eclipse.osgi.framework.log.FrameworkLogEntry(status.getPlugin(), status.getSeverity(), status.getCode(), status.getMessage(), 0, status.getException(), entries.Length == 0 ? null : entries);
        }

        public static IExtensionRegistry getRegistry()
        {
            var framework = org.eclipse.osgi.framework.@internal.core.Framework.getCurrent();
            if (framework?.getRegistry() != null) return framework.getRegistry();
            return _emptyRegistry ?? (_emptyRegistry = new org.eclipse.core.@internal.registry.ExtensionRegistry(new Bundle[0]));
        }

        public static Bundle getBundle(string symbolicName) =>
            org.eclipse.osgi.framework.@internal.core.Framework.getCurrent()?.getBundle(symbolicName);

        /// <summary>Translates "%key" through the bundle's localization (Bundle-Localization, default "plugin":
        /// plugin_&lt;lang&gt;_&lt;country&gt;.properties, plugin_&lt;lang&gt;.properties, plugin.properties);
        /// "%%text" gives "%text"; other values and untranslatable keys come back as given.</summary>
        public static string getResourceString(Bundle bundle, string value)
        {
            if (value == null) return null;
            string s = value.Trim();
            if (!s.StartsWith("%")) return value;
            if (s.StartsWith("%%")) return s.Substring(1);
            int space = s.IndexOf(' ');
            string key = space < 0 ? s.Substring(1) : s.Substring(1, space - 1);
            string dflt = space < 0 ? s : s.Substring(space + 1);
            string basename = (string)bundle.getHeaders().get("Bundle-Localization") ?? "plugin";
            java.util.Locale locale = java.util.Locale.getDefault();
            foreach (string suffix in new[] { "_" + locale.toString(), "_" + locale.getLanguage(), "" })
            {
                java.net.URL url = bundle.getEntry(basename + suffix + ".properties");
                if (url == null) continue;
                var props = new java.util.Properties();
                java.io.InputStream input = url.openStream();
                try { props.load(input); } finally { input.close(); }
                string translated = props.getProperty(key);
                if (translated != null) return translated;
            }
            return dflt;
        }
    }
}
