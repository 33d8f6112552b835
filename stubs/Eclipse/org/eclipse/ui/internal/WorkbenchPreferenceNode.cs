// Stand-in for org.eclipse.ui.internal.WorkbenchPreferenceNode (the Eclipse workbench): a preference node for a page contributed in plugin.xml; makes the page when first shown
using org.eclipse.core.runtime;
using org.eclipse.jface.preference;

namespace org.eclipse.ui.@internal
{
    public sealed class WorkbenchPreferenceNode : PreferenceNode
    {
        private readonly IConfigurationElement element;
        private readonly IWorkbench workbench;

        internal WorkbenchPreferenceNode(IConfigurationElement element, IWorkbench workbench) : base(element.getAttribute("id"), element.getAttribute("name"), null)
        {
            this.element = element;
            this.workbench = workbench;
        }

        // The label as the page's element holds it now (the sidebar's page renames itself through the element).
        public override string getLabelText() => element.getAttribute("name");

        private org.eclipse.core.@internal.registry.ConfigurationElementHandle getConfigurationElement() =>
            (org.eclipse.core.@internal.registry.ConfigurationElementHandle)element;

        public override void createPage()
        {
            var page = (IPreferencePage)element.createExecutableExtension("class");
            (page as IWorkbenchPreferencePage)?.init(workbench);
            if (page.getTitle() == null || page.getTitle().Length == 0) page.setTitle(element.getAttribute("name"));
            setPage(page);
        }
    }
}
