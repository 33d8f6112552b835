// Stand-in for org.eclipse.ui.internal.registry.ViewDescriptor (the Eclipse workbench): a view read from an org.eclipse.ui.views element
using org.eclipse.core.runtime;
using org.eclipse.ui.views;

namespace org.eclipse.ui.@internal.registry
{
    public sealed class ViewDescriptor : java.lang.Object, IViewDescriptor
    {
        private readonly IConfigurationElement configElement;

        internal ViewDescriptor(IConfigurationElement element) { configElement = element; }

        public IViewPart createView() => (IViewPart)configElement.createExecutableExtension("class");

        public string getId() => configElement.getAttribute("id");

        // The element behind the view, as the workbench keeps it (the sidebar renames its view through it).
        private org.eclipse.core.@internal.registry.ConfigurationElementHandle getConfigurationElement() =>
            (org.eclipse.core.@internal.registry.ConfigurationElementHandle)configElement;
    }
}
