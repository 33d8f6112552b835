// Stand-in for org.eclipse.ui.part.WorkbenchPart (the Eclipse workbench): the common part of workbench parts: site, title, image and tooltip; name and icon come from the part's plugin.xml element
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.part
{
    public abstract class WorkbenchPart : java.lang.Object, IWorkbenchPart, IExecutableExtension
    {
        private IWorkbenchPartSite partSite;
        private string title = "";
        private string toolTip = "";
        private Image titleImage;
        private Image createdImage;

        protected WorkbenchPart() { }

        public abstract void createPartControl(Composite parent);

        public abstract void setFocus();

        public virtual void dispose()
        {
            createdImage?.dispose();
            createdImage = null;
        }

        public virtual IWorkbenchPartSite getSite() => partSite;

        protected internal virtual void setSite(IWorkbenchPartSite site) { partSite = site; }

        protected internal virtual void setPartName(string partName) { title = partName ?? ""; }

        protected internal virtual void setTitleImage(Image titleImage) { this.titleImage = titleImage; }

        protected internal virtual void setTitleToolTip(string toolTip) { this.toolTip = toolTip ?? ""; }

        public virtual object getAdapter(java.lang.Class adapter) =>
            adapter != null && adapter.isInstance(this) ? this : Platform.getAdapterManager().getAdapter(this, adapter);

        /// <summary>Takes the part's name and icon from its plugin.xml element.</summary>
        public virtual void setInitializationData(IConfigurationElement cfig, string propertyName, object data)
        {
            string name = cfig.getAttribute("name");
            if (name != null) setPartName(name);
            string icon = cfig.getAttribute("icon");
            if (icon != null)
            {
                var descriptor = org.eclipse.ui.plugin.AbstractUIPlugin.imageDescriptorFromPlugin(cfig.getNamespaceIdentifier(), icon);
                if (descriptor != null) titleImage = createdImage = descriptor.createImage(false);
            }
        }
    }
}
