// Stand-in for org.eclipse.ui.internal.WorkbenchPage (the Eclipse workbench): a window's page: makes the perspective's views (init, then createPartControl) and tracks the active one
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views;

namespace org.eclipse.ui.@internal
{
    public class WorkbenchPage : java.lang.Object, IWorkbenchPage
    {
        private readonly WorkbenchWindow window;
        private readonly org.eclipse.core.runtime.IAdaptable input;
        private readonly Composite composite;
        private readonly PerspectiveDescriptor perspective;
        private readonly List<IViewPart> parts = new List<IViewPart>();
        private readonly Dictionary<IViewPart, Composite> areas = new Dictionary<IViewPart, Composite>();
        private readonly ListenerList partListeners = new ListenerList();
        private IWorkbenchPart activePart;

        internal WorkbenchPage(WorkbenchWindow window, string perspectiveId, org.eclipse.core.runtime.IAdaptable input, Composite composite)
        {
            this.window = window;
            this.input = input;
            this.composite = composite;
            perspective = new PerspectiveDescriptor(perspectiveId);
        }

        /// <summary>The views the perspective places (org.eclipse.ui.perspectiveExtensions); all registered views when it places none.</summary>
        internal void createViews()
        {
            var ids = new List<string>();
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            if (registry != null && perspective.getId() != null)
                foreach (IConfigurationElement ext in registry.getConfigurationElementsFor("org.eclipse.ui.perspectiveExtensions"))
                    if (ext.getName() == "perspectiveExtension" && ext.getAttribute("targetID") == perspective.getId())
                        foreach (IConfigurationElement view in ext.getChildren("view"))
                            if (view.getAttribute("id") != null && view.getAttribute("visible") != "false") ids.Add(view.getAttribute("id"));
            if (ids.Count == 0)
                foreach (IViewDescriptor d in WorkbenchPlugin.getDefault().getViewRegistry().getViews()) ids.Add(d.getId());
            foreach (string id in ids) showView(id, null, IWorkbenchPage.VIEW_CREATE);
        }

        internal void activateFirstPart()
        {
            if (activePart == null && parts.Count > 0) activate(parts[0]);
        }

        public org.eclipse.core.runtime.IAdaptable getInput() => input;

        public IWorkbenchWindow getWorkbenchWindow() => window;

        public IWorkbenchPart getActivePart() => activePart;

        public IViewPart[] getViews() => parts.ToArray();

        internal void firePerspectiveActivated()
        {
            foreach (IPerspectiveListener l in window.getPerspectiveListeners()) l.perspectiveActivated(this, perspective);
        }

        public IViewPart findView(string viewId) => parts.Find(p => p.getViewSite().getId() == viewId);

        /// <summary>Finds the view or makes it: the part from its registered class, init with its site, then createPartControl in its own area.</summary>
        public IViewPart showView(string viewId, string secondaryId, int mode)
        {
            IViewPart part = parts.Find(p => p.getViewSite().getId() == viewId && p.getViewSite().getSecondaryId() == secondaryId);
            if (part == null)
            {
                IViewDescriptor desc = WorkbenchPlugin.getDefault().getViewRegistry().find(viewId);
                if (desc == null) throw new PartInitException("View descriptor not found: " + viewId);
                part = desc.createView();
                var site = new ViewSite(part, this, (org.eclipse.ui.@internal.registry.ViewDescriptor)desc, secondaryId);
                part.init(site);
                var area = new Composite(composite, SWT.NONE);
                area.setLayout(new FillLayout());
                part.createPartControl(area);
                site.contributeViewActions();
                composite.layout(true, true);
                parts.Add(part);
                areas[part] = area;
                foreach (IPartListener l in partListeners.getListeners()) l.partOpened(part);
            }
            if (mode == IWorkbenchPage.VIEW_ACTIVATE) activate(part);
            else if (mode == IWorkbenchPage.VIEW_VISIBLE) foreach (IPartListener l in partListeners.getListeners()) l.partBroughtToTop(part);
            return part;
        }

        public void activate(IWorkbenchPart part)
        {
            if (activePart == part) return;
            IWorkbenchPart old = activePart;
            activePart = part;
            if (old != null) foreach (IPartListener l in partListeners.getListeners()) l.partDeactivated(old);
            foreach (IPartListener l in partListeners.getListeners()) l.partActivated(part);
            part.setFocus();
        }

        public void hideView(IViewPart view)
        {
            if (!parts.Remove(view)) return;
            if (activePart == view)
            {
                foreach (IPartListener l in partListeners.getListeners()) l.partDeactivated(view);
                activePart = null;
            }
            foreach (IPartListener l in partListeners.getListeners()) l.partClosed(view);
            view.dispose();
            if (areas.TryGetValue(view, out Composite area))
            {
                areas.Remove(view);
                if (!area.isDisposed()) area.dispose();
            }
        }

        public void addPartListener(IPartListener listener) => partListeners.add(listener);

        public void removePartListener(IPartListener listener) => partListeners.remove(listener);

        internal void dispose()
        {
            foreach (IViewPart part in parts.ToArray()) hideView(part);
        }

        /// <summary>The perspective a page was opened on.</summary>
        private sealed class PerspectiveDescriptor : java.lang.Object, IPerspectiveDescriptor
        {
            private readonly string id;
            internal PerspectiveDescriptor(string id) { this.id = id; }
            public string getId() => id;
        }
    }
}
