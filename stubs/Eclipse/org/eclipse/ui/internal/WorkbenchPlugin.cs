// Stand-in for org.eclipse.ui.internal.WorkbenchPlugin (the Eclipse workbench): the workbench's own plug-in: the view registry
using org.eclipse.ui.views;

namespace org.eclipse.ui.@internal
{
    public sealed class WorkbenchPlugin : java.lang.Object
    {
        private static readonly WorkbenchPlugin instance = new WorkbenchPlugin();
        private IViewRegistry viewRegistry;

        private WorkbenchPlugin() { }

        public static WorkbenchPlugin getDefault() => instance;

        /// <summary>The bundles installed in the running framework.</summary>
        public org.osgi.framework.Bundle[] getBundles() =>
            org.eclipse.osgi.framework.@internal.core.Framework.getCurrent()?.getBundles() ?? new org.osgi.framework.Bundle[0];

        public IViewRegistry getViewRegistry() => viewRegistry ?? (viewRegistry = new org.eclipse.ui.@internal.registry.ViewRegistry());
    }
}
