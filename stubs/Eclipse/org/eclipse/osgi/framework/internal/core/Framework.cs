// Stand-in for org.eclipse.osgi.framework.internal.core.Framework (Equinox): the OSGi framework host. It makes the
// adaptor named by osgi.adaptor, registers the start level, framework log and proxy services, installs the bundles
// named by osgi.bundles ("[reference:][file:]path[@level][:start]", path relative to <install>/plugins) and every
// bundle that an assembly carries resources for ("<symbolic name>/META-INF/MANIFEST.MF" or
// "<symbolic name>/plugin.xml"), reads their plugin.xml into the extension registry and starts all of them,
// bundles named by Require-Bundle first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using org.eclipse.osgi.baseadaptor;
using org.eclipse.osgi.@internal.serviceregistry;
using org.osgi.framework;

namespace org.eclipse.osgi.framework.@internal.core
{
    public sealed class Framework : java.lang.Object
    {
        private static volatile Framework _current;

        private readonly BaseAdaptor _adaptor;
        private readonly List<AbstractBundle> _bundles = new List<AbstractBundle>();
        private readonly List<ServiceRegistrationImpl> _services = new List<ServiceRegistrationImpl>();
        private readonly StartLevelManager _startLevel = new StartLevelManager();
        private readonly AbstractBundle _systemBundle;
        private org.eclipse.core.@internal.registry.ExtensionRegistry _registry;

        private Framework(BaseAdaptor adaptor)
        {
            _adaptor = adaptor;
            adaptor.framework = this;
            _systemBundle = new AbstractBundle(this, new BaseData(0, adaptor, "System Bundle", "org.eclipse.osgi"));
            _bundles.Add(_systemBundle);
        }

        /// <summary>The running framework, or null.</summary>
        public static Framework getCurrent() => _current;

        /// <summary>Makes the framework with the adaptor named by osgi.adaptor (a .NET or Java type name; BaseAdaptor by default).</summary>
        public static Framework create(string[] args)
        {
            string adaptorName = FrameworkProperties.getProperty("osgi.adaptor");
            Type type = adaptorName == null ? typeof(BaseAdaptor) : Type.GetType(adaptorName) ?? java.lang.Class.forName(adaptorName).type();
            return new Framework((BaseAdaptor)Activator.CreateInstance(type, new object[] { args }));
        }

        public BaseAdaptor getAdaptor() => _adaptor;
        public org.eclipse.core.@internal.registry.ExtensionRegistry getRegistry() => _registry;

        public void launch()
        {
            _current = this;
            _systemBundle.start();
            registerService(_systemBundle, "org.osgi.service.startlevel.StartLevel", _startLevel, null);
            registerService(_systemBundle, "org.eclipse.osgi.framework.log.FrameworkLog", _adaptor.getFrameworkLog(), null);
            registerService(_systemBundle, "org.eclipse.core.net.proxy.IProxyService", org.eclipse.core.@internal.net.ProxyManager.getProxyManager(), null);
            _adaptor.frameworkStart(_systemBundle.getBundleContext());

            var toStart = new List<AbstractBundle>();
            foreach (var spec in bundleSpecs())
            {
                if (getBundle(spec.Key) != null) continue;
                var data = new BaseData(_bundles.Count, _adaptor, "reference:file:" + spec.Value.getPath(), spec.Key);
                data.setBundleFile(_adaptor.createBundleFile(spec.Value, data));
                data.setSymbolicName((string)data.getManifest().get("Bundle-SymbolicName"));
                var bundle = new AbstractBundle(this, data);
                lock (_bundles) _bundles.Add(bundle);
                toStart.Add(bundle);
            }
            _registry = new org.eclipse.core.@internal.registry.ExtensionRegistry(getBundles());

            int level = 6;
            int.TryParse(FrameworkProperties.getProperty("osgi.startLevel"), out level);
            _startLevel.setStartLevel(level > 0 ? level : 6);
            var started = new HashSet<AbstractBundle>();
            foreach (AbstractBundle bundle in toStart) startWithRequirements(bundle, started);
        }

        private void startWithRequirements(AbstractBundle bundle, HashSet<AbstractBundle> started)
        {
            if (!started.Add(bundle)) return;
            string required = (string)bundle.getHeaders().get("Require-Bundle");
            if (required != null)
            {
                foreach (string clause in Regex.Split(required, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)"))
                {
                    if (getBundle(clause.Split(';')[0].Trim()) is AbstractBundle requirement) startWithRequirements(requirement, started);
                }
            }
            try
            {
                bundle.start();
            }
            catch (global::System.Exception e)
            {
                _adaptor.getFrameworkLog().log(new org.eclipse.osgi.framework.log.FrameworkLogEntry("org.eclipse.osgi", 4, 0, "Could not start bundle " + bundle.getSymbolicName(), 0, e, null));
            }
        }

        /// <summary>The bundles to install: symbolic name and the content file (a directory or an archive).</summary>
        private static IEnumerable<KeyValuePair<string, java.io.File>> bundleSpecs()
        {
            java.io.File plugins = new java.io.File(org.eclipse.core.@internal.runtime.InternalPlatform.toFile(org.eclipse.core.runtime.Platform.getInstallLocation().getURL()), "plugins");
            string listed = FrameworkProperties.getProperty("osgi.bundles");
            if (listed != null)
            {
                foreach (string item in listed.Split(','))
                {
                    string spec = item.Trim();
                    int at = spec.LastIndexOf('@');
                    if (at > 0) spec = spec.Substring(0, at);
                    if (spec.StartsWith("reference:")) spec = spec.Substring("reference:".Length);
                    if (spec.StartsWith("file:")) spec = spec.Substring("file:".Length);
                    if (spec.Length == 0) continue;
                    var file = System.IO.Path.IsPathRooted(spec) ? new java.io.File(spec) : new java.io.File(plugins, spec);
                    string name = Regex.Replace(Regex.Replace(file.getName(), @"\.(jar|dll)$", ""), @"_\d.*$", "");
                    yield return new KeyValuePair<string, java.io.File>(name, file);
                }
                yield break;
            }
            foreach (Assembly asm in BaseData.assemblies())
            {
                foreach (string resource in asm.GetManifestResourceNames())
                {
                    int slash = resource.IndexOf('/');
                    if (slash <= 0 || (resource.Substring(slash) != "/plugin.xml" && resource.Substring(slash) != "/META-INF/MANIFEST.MF")) continue;
                    string name = resource.Substring(0, slash);
                    yield return new KeyValuePair<string, java.io.File>(name, new java.io.File(plugins, name));
                }
            }
        }

        public void shutdown()
        {
            AbstractBundle[] bundles = getBundles().Cast<AbstractBundle>().Reverse().ToArray();
            foreach (AbstractBundle bundle in bundles)
            {
                if (bundle == _systemBundle) continue;
                try { bundle.stop(Bundle.STOP_TRANSIENT); }
                catch (global::System.Exception e)
                {
                    _adaptor.getFrameworkLog().log(new org.eclipse.osgi.framework.log.FrameworkLogEntry("org.eclipse.osgi", 4, 0, "Could not stop bundle " + bundle.getSymbolicName(), 0, e, null));
                }
            }
            _adaptor.frameworkStop(_systemBundle.getBundleContext());
            _systemBundle.stop();
            _adaptor.getFrameworkLog().close();
            if (_current == this) _current = null;
        }

        public Bundle[] getBundles()
        {
            lock (_bundles) return _bundles.ToArray<Bundle>();
        }

        public Bundle getBundle(long id) => getBundles().FirstOrDefault(b => b.getBundleId() == id);

        public Bundle getBundle(string symbolicName) => getBundles().FirstOrDefault(b => b.getSymbolicName() == symbolicName);

        /// <summary>The bundle a type belongs to: the bundle named like its assembly, else the bundle whose symbolic
        /// name is the longest leading part of its namespace.</summary>
        public static Bundle getBundleForType(Type type)
        {
            Framework framework = _current;
            if (framework == null) return null;
            Bundle[] bundles = framework.getBundles();
            string assembly = type.Assembly.GetName().Name;
            string ns = (type.Namespace ?? "") + ".";
            return bundles.FirstOrDefault(b => b.getSymbolicName() == assembly)
                ?? bundles.Where(b => b.getSymbolicName() != null && ns.StartsWith(b.getSymbolicName() + ".", StringComparison.Ordinal))
                          .OrderByDescending(b => b.getSymbolicName().Length).FirstOrDefault();
        }

        public ServiceRegistration registerService(Bundle bundle, string clazz, object service, java.util.Dictionary properties)
        {
            var registration = new ServiceRegistrationImpl(this, bundle, clazz, service, properties);
            lock (_services) _services.Add(registration);
            return registration;
        }

        public ServiceReference getServiceReference(string clazz)
        {
            lock (_services) return _services.FirstOrDefault(s => s.getClazz() == clazz);
        }

        public object getService(ServiceReference reference) => (reference as ServiceRegistrationImpl)?.getService();

        internal void removeRegistration(ServiceRegistrationImpl registration)
        {
            lock (_services) _services.Remove(registration);
        }

        internal void unregisterServices(Bundle bundle)
        {
            ServiceRegistrationImpl[] owned;
            lock (_services) owned = _services.Where(s => s.getBundle() == bundle).ToArray();
            foreach (ServiceRegistrationImpl registration in owned) registration.unregister();
        }
    }
}
