// Stand-in for org.eclipse.ui.internal.registry.ViewRegistry (the Eclipse workbench): the views contributed to org.eclipse.ui.views, read once from the extension registry
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.ui.views;

namespace org.eclipse.ui.@internal.registry
{
    public sealed class ViewRegistry : java.lang.Object, IViewRegistry
    {
        private readonly List<ViewDescriptor> views = new List<ViewDescriptor>();

        internal ViewRegistry()
        {
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            if (registry == null) return;
            foreach (IConfigurationElement e in registry.getConfigurationElementsFor("org.eclipse.ui.views"))
                if (e.getName() == "view" && e.getAttribute("id") != null) views.Add(new ViewDescriptor(e));
        }

        public IViewDescriptor find(string id) => views.Find(v => v.getId() == id);

        public IViewDescriptor[] getViews() => views.ToArray();
    }
}
