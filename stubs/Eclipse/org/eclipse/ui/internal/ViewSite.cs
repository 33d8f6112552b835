// Stand-in for org.eclipse.ui.internal.ViewSite (the Eclipse workbench): the site of a view: its page, window, shell, selection provider and action bars
using org.eclipse.core.runtime;
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.@internal
{
    public sealed class ViewSite : java.lang.Object, IViewSite
    {
        private readonly IViewPart part;
        private readonly WorkbenchPage page;
        private readonly org.eclipse.ui.@internal.registry.ViewDescriptor descriptor;
        private readonly string secondaryId;
        private readonly ViewActionBars actionBars = new ViewActionBars();
        private ISelectionProvider selectionProvider;
        private readonly ISelectionChangedListener forwarder;

        internal ViewSite(IViewPart part, WorkbenchPage page, org.eclipse.ui.@internal.registry.ViewDescriptor descriptor, string secondaryId)
        {
            this.part = part;
            this.page = page;
            this.descriptor = descriptor;
            this.secondaryId = secondaryId;
            forwarder = new Forwarder(this);
        }

        private sealed class Forwarder : java.lang.Object, ISelectionChangedListener
        {
            private readonly ViewSite owner;
            internal Forwarder(ViewSite owner) { this.owner = owner; }
            public void selectionChanged(SelectionChangedEvent e) =>
                ((WorkbenchWindow)owner.page.getWorkbenchWindow()).selectionChanged(owner.part, e.getSelection());
        }

        /// <summary>Puts the actions contributed to org.eclipse.ui.viewActions for this view in its menu, each made from its delegate.</summary>
        internal void contributeViewActions()
        {
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            if (registry == null) return;
            foreach (IConfigurationElement contribution in registry.getConfigurationElementsFor("org.eclipse.ui.viewActions"))
                if (contribution.getName() == "viewContribution" && contribution.getAttribute("targetID") == getId())
                    foreach (IConfigurationElement action in contribution.getChildren("action"))
                        actionBars.getMenuManager().add(new DelegateAction(action, part));
        }

        /// <summary>A contributed view action: its label and id, run by the delegate its class names.</summary>
        private sealed class DelegateAction : Action
        {
            private readonly IActionDelegate actionDelegate;

            internal DelegateAction(IConfigurationElement element, IViewPart view) : base(element.getAttribute("label"))
            {
                setId(element.getAttribute("id"));
                actionDelegate = (IActionDelegate)element.createExecutableExtension("class");
                (actionDelegate as IViewActionDelegate)?.init(view);
            }

            public override void run() => actionDelegate.run(this);
        }

        public IActionBars getActionBars() => actionBars;
        public string getSecondaryId() => secondaryId;
        public string getId() => descriptor.getId();
        public IWorkbenchPage getPage() => page;

        public void setSelectionProvider(ISelectionProvider provider)
        {
            selectionProvider?.removeSelectionChangedListener(forwarder);
            selectionProvider = provider;
            provider?.addSelectionChangedListener(forwarder);
        }

        public Shell getShell() => page.getWorkbenchWindow().getShell();
        public IWorkbenchWindow getWorkbenchWindow() => page.getWorkbenchWindow();
        public object getService(java.lang.Class api) => page.getWorkbenchWindow().getService(api);
        public object getAdapter(java.lang.Class adapter) => null;

        /// <summary>A view's own menu, tool bar and global action handlers.</summary>
        private sealed class ViewActionBars : java.lang.Object, IActionBars
        {
            private readonly MenuManager menuManager = new MenuManager();
            private readonly ToolBarManager toolBarManager = new ToolBarManager();
            private readonly System.Collections.Generic.Dictionary<string, IAction> handlers = new System.Collections.Generic.Dictionary<string, IAction>();
            public IAction getGlobalActionHandler(string actionId) => handlers.TryGetValue(actionId, out IAction a) ? a : null;
            public IMenuManager getMenuManager() => menuManager;

            public void setGlobalActionHandler(string actionId, IAction handler)
            {
                if (handler == null) handlers.Remove(actionId);
                else handlers[actionId] = handler;
            }

            public void updateActionBars()
            {
                menuManager.update(false);
                toolBarManager.update(false);
            }
        }
    }
}
