// Stand-in for org.eclipse.osgi.baseadaptor.BaseAdaptor (Equinox base adaptor): the framework adaptor named by the
// osgi.adaptor property. It runs the hook configurators named by osgi.hook.configurators.include, makes bundle
// files and class loaders through their hooks (falling back to its own), makes its storage in the configuration
// area as the framework starts, and owns the framework log.
using System;
using org.eclipse.osgi.baseadaptor.bundlefile;
using org.eclipse.osgi.baseadaptor.hooks;
using org.eclipse.osgi.baseadaptor.loader;
using org.eclipse.osgi.framework.adaptor;
using org.eclipse.osgi.framework.log;
using org.osgi.framework;

namespace org.eclipse.osgi.baseadaptor
{
    public class BaseAdaptor : java.lang.Object
    {
        private readonly HookRegistry _hookRegistry = new HookRegistry();
        private readonly string[] _args;
        private FrameworkLog _log;
        internal org.eclipse.osgi.framework.@internal.core.Framework framework;

        public BaseAdaptor(string[] args)
        {
            _args = args;
            string configurators = java.lang.System.getProperty("osgi.hook.configurators.include");
            if (configurators == null) return;
            foreach (string name in configurators.Split(','))
            {
                if (name.Trim().Length == 0) continue;
                Type type = java.lang.Class.forName(name.Trim()).type();
                ((HookConfigurator)Activator.CreateInstance(type)).addHooks(_hookRegistry);
            }
        }

        public virtual void frameworkStart(BundleContext context) { getBundleStoreRoot().mkdirs(); }
        public virtual void frameworkStop(BundleContext context) { }

        public virtual Bundle getBundle(long id) => framework?.getBundle(id);

        public FrameworkLog getFrameworkLog() => _log ?? (_log = new org.eclipse.core.runtime.adaptor.EclipseLog());

        public org.eclipse.osgi.service.resolver.State getState() => new org.eclipse.osgi.@internal.resolver.StateImpl(framework);

        /// <summary>The parent of bundle class loaders: the boot loader (osgi.parentClassloader=boot, the default).</summary>
        public java.lang.ClassLoader getBundleClassLoaderParent() => null;

        /// <summary>Where bundles keep their storage: &lt;configuration&gt;/org.eclipse.osgi/bundles.</summary>
        public java.io.File getBundleStoreRoot() =>
            new java.io.File(org.eclipse.core.@internal.runtime.InternalPlatform.toFile(org.eclipse.core.runtime.Platform.getConfigurationLocation().getURL()),
                "org.eclipse.osgi" + java.io.File.separator + "bundles");

        public BundleFile createBundleFile(object content, BaseData data)
        {
            foreach (BundleFileFactoryHook hook in _hookRegistry.getBundleFileFactoryHooks())
            {
                BundleFile file = hook.createBundleFile(content, data, true);
                if (file != null) return file;
            }
            var baseFile = (java.io.File)content;
            return baseFile.isDirectory() ? (BundleFile)new DirBundleFile(baseFile) : new ZipBundleFile(baseFile, data);
        }

        public BaseClassLoader createClassLoader(ClassLoaderDelegate @delegate, BaseData data)
        {
            BaseClassLoader loader = null;
            foreach (ClassLoadingHook hook in _hookRegistry.getClassLoadingHooks())
            {
                loader = hook.createClassLoader(getBundleClassLoaderParent(), @delegate, new BundleProtectionDomain(), data, new[] { "." });
                if (loader != null) break;
            }
            loader = loader ?? new org.eclipse.osgi.@internal.baseadaptor.DefaultClassLoader(getBundleClassLoaderParent(), data);
            foreach (ClassLoadingHook hook in _hookRegistry.getClassLoadingHooks()) hook.initializedClassLoader(loader, data);
            loader.initialize();
            return loader;
        }
    }
}
