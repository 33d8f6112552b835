// Stand-in for org.eclipse.osgi.baseadaptor.HookRegistry (Equinox base adaptor): the hooks the adaptor consults.
using System.Collections.Generic;
using org.eclipse.osgi.baseadaptor.hooks;

namespace org.eclipse.osgi.baseadaptor
{
    public class HookRegistry : java.lang.Object
    {
        private readonly List<ClassLoadingHook> _classLoadingHooks = new List<ClassLoadingHook>();
        private readonly List<BundleFileFactoryHook> _bundleFileFactoryHooks = new List<BundleFileFactoryHook>();

        public void addClassLoadingHook(ClassLoadingHook hook) => _classLoadingHooks.Add(hook);
        public void addBundleFileFactoryHook(BundleFileFactoryHook hook) => _bundleFileFactoryHooks.Add(hook);
        public ClassLoadingHook[] getClassLoadingHooks() => _classLoadingHooks.ToArray();
        public BundleFileFactoryHook[] getBundleFileFactoryHooks() => _bundleFileFactoryHooks.ToArray();
    }
}
