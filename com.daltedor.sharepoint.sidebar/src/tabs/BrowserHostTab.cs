/*
 * Provides the base for sidebar tabs that show web content in an embedded browser host. The
 * constructor resolves navigation and search adapters from the service registry and picks an icon
 * from the tab name. It then builds an actions bar and a browser panel inside the tab container,
 * and the browser host is created last with the tab as its command listener. The first activation
 * loads the stored URL, later ones only ask the host to rerun its process, and every activation
 * pushes a history entry. Subclasses implement command and may override commandSync, the panel
 * builders and the container margin.
 */
namespace com.daltedor.sharepoint.sidebar.tabs {
    using System.Runtime.CompilerServices;
    using com.daltedor.common;
    using com.daltedor.obvaro.bridge;
    using com.daltedor.license;
    using com.daltedor.settings;
    using com.daltedor.sharepoint;
    using com.daltedor.sharepoint.services;
    using com.daltedor.sharepoint.sidebar.adapters;
    using com.daltedor.sharepoint.sidebar.controls;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.favorites;
    using com.daltedor.sharepoint.sidebar.messaging;
    using com.daltedor.sharepoint.sidebar.model;
    using com.daltedor.sharepoint.sidebar.operations;
    using com.daltedor.sharepoint.sidebar.social;
    using com.daltedor.sharepoint.sidebar.tabs;
    using com.daltedor.utils;
    using ikvm.runtime;
    using java.lang;
    using java.util;
    using org.eclipse.core.commands;
    using org.eclipse.core.runtime;
    using org.eclipse.jface.action;
    using org.eclipse.jface.dialogs;
    using org.eclipse.jface.viewers;
    using org.eclipse.nebula.widgets.grid;
    using org.eclipse.swt;
    using org.eclipse.swt.dnd;
    using org.eclipse.swt.events;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.program;
    using org.eclipse.swt.widgets;
    using org.eclipse.ui;
    using org.eclipse.ui.forms.widgets;
    
    
    public abstract class BrowserHostTab : com.daltedor.sharepoint.sidebar.tabs.SidebarTab, com.daltedor.sharepoint.sidebar.messaging.SendCommandOperation.Listener, com.daltedor.sharepoint.sidebar.messaging.SendCommandOperationSync.Listener {
        
        /// <summary>
        /// Assigned in createBrowserPanel during construction. refresh, onActivate and
        /// disposeInternal all call it without a null check, so an override of createBrowserPanel
        /// must still assign it.
        /// </summary>
        protected internal com.daltedor.sharepoint.sidebar.controls.BrowserHost _browserHost;
        
        protected internal readonly com.daltedor.sharepoint.sidebar.SideBarViewPart _sidebar;
        
        private com.daltedor.common.controls.TightContainer _browserPanel;
        
        protected internal com.daltedor.common.controls.TightContainer _actionsBar;
        
        protected internal com.daltedor.sharepoint.sidebar.adapters.INavigationAdapter _navAdapter;
        
        protected internal com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter _searchAdapter;
        
        private com.daltedor.utils.BrowserHostPlugins _plugin;
        
        private string _tabName;
        
        private org.eclipse.swt.graphics.Image _icon;
        
        /// <summary>
        /// Stays true until the first activation loads _browserURL. After that, activation reruns
        /// the host's process instead of reloading the page.
        /// </summary>
        protected internal bool _navigateOnActivate = true;
        
        protected internal string _browserURL;
        
        private bool _allowContextMenu;
        
        /// <summary>
        /// Resolved at construction and compared with the tab name to choose the topics icon.
        /// </summary>
        private string TopicsTabName = com.daltedor.sharepoint.sidebar.tabs.CollageTab.getCollageTabName();
        
        /// <summary>
        /// Receives a command name and its arguments through the listener interface; each subclass
        /// decides how to act on it.
        /// </summary>
        public abstract void command(string commandName, string[] commandArgs);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void refresh() {
            this._browserHost.refresh();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BrowserHostTab(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, org.eclipse.swt.widgets.Composite parent, com.daltedor.utils.BrowserHostPlugins plugin, int style, string name, string browseUrl, bool allowContextMenu) : 
                base(parent, style) {
            this._plugin = plugin;
            this._sidebar = sidebar;
            this._tabName = name;
            // The icon follows the name. The topics tab name yields TopTopics, the Yammer tab name
            // yields YammerLogo, and any other name, for example a custom web tab, gets Globe. A
            // null name throws here because Equals is called on it.
            this._icon = !this._tabName.Equals(this.TopicsTabName) ? (!this._tabName.Equals(SideBarMessages_DoNotTranslate.YammerTabName) ? com.daltedor.common.FabricImages.Globe.getImage(com.daltedor.common.ImgType.General) : com.daltedor.common.FabricImages.YammerLogo.getImage(com.daltedor.common.ImgType.General)) : com.daltedor.common.FabricImages.TopTopics.getImage(com.daltedor.common.ImgType.General);
            this._browserURL = browseUrl;
            // Both adapters are looked up with the sidebar's helper key. recordHistoryItem guards
            // against a null _navAdapter.
            this._navAdapter = ((com.daltedor.sharepoint.sidebar.adapters.INavigationAdapter)(com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getService(sidebar.getServiceHelperKey(), typeof(com.daltedor.sharepoint.sidebar.adapters.INavigationAdapter))));
            this._searchAdapter = ((com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter)(com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getService(sidebar.getServiceHelperKey(), typeof(com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter))));
            this._allowContextMenu = allowContextMenu;
            // Both builders are virtual and run from the constructor, so an override executes
            // before any subclass constructor body and cannot rely on subclass fields. The actions
            // bar is created first so it is laid out ahead of the browser panel.
            this.createActionsBar(this._container);
            this.createBrowserPanel(this._container);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void createActionsBar(org.eclipse.swt.widgets.Composite parent) {
            this._actionsBar = new com.daltedor.common.controls.TightContainer(parent, SWT.NONE, 2, false, 2, 2);
            // The bar fills the width but takes no extra vertical space, which leaves the
            // remaining height to the browser panel.
            this._actionsBar.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, false));
            this._actionsBar.setBackground(com.daltedor.sharepoint.sidebar.Constants.getTabBackground());
            this._actionsBar.setBackgroundMode(2);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void createBrowserPanel(org.eclipse.swt.widgets.Composite parent) {
            com.daltedor.common.controls.TightContainer container;
            // An outer container grabs all remaining space and wraps _browserPanel, which is where
            // the browser host is placed.
            container = new com.daltedor.common.controls.TightContainer(parent, SWT.NONE);
            container.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
            container.setBackground(com.daltedor.common.JUIUtil.getAppBackground());
            container.setBackgroundMode(2);
            this._browserPanel = new com.daltedor.common.controls.TightContainer(container, SWT.NONE);
            this._browserPanel.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
            this._browserPanel.setBackground(com.daltedor.common.JUIUtil.getAppBackground());
            this._browserPanel.setBackgroundMode(2);
            // The tab is passed twice, matching the two listener interfaces it implements. This
            // lets the host call back through command and commandSync.
            this._browserHost = new com.daltedor.sharepoint.sidebar.controls.BrowserHost(this._sidebar, this._browserPanel, this._plugin, this, this, this._allowContextMenu, true);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void recordHistoryItem() {
            com.daltedor.sharepoint.sidebar.tabs.BrowserHostHistoryItem historyItem;
            // A new entry is built on every call. Entries compare by URL, so repeated activations
            // of the same tab produce equal items. No entry is added when no navigation adapter
            // was found.
            historyItem = new com.daltedor.sharepoint.sidebar.tabs.BrowserHostHistoryItem(this._tabName, this._icon, this._browserURL);
            if ((this._navAdapter != null)) {
                this._navAdapter.getNavigationHistory().add(historyItem);
            }
        }
        
        /// <summary>
        /// Returns the value createContainer passes for both margin arguments; subclasses override
        /// it to change the inset.
        /// </summary>
        protected internal virtual int getContainerMargin() {
            return 1;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BrowserHostTab(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, org.eclipse.swt.widgets.Composite parent, com.daltedor.utils.BrowserHostPlugins plugin, int style, string name, string browseUrl) : 
                this(sidebar, parent, plugin, style, name, browseUrl, false) {
        }
        
        public override void createPersonalControl() {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override com.daltedor.sharepoint.sidebar.tabs.ISidebarTab.ShowIntegratedBizCardPolicy getShowIntegratedBizCardPolicy() {
            return com.daltedor.sharepoint.sidebar.tabs.ISidebarTab.ShowIntegratedBizCardPolicy.Never;
        }
        
        public override void onKeyEvent(org.eclipse.swt.widgets.Event e) {
        }
        
        public override com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo getMicroBloggerInfo() {
            return null;
        }
        
        public override org.eclipse.swt.graphics.Image getBreadCrumbsImage() {
            return null;
        }
        
        public override string getTabName() {
            return this._tabName;
        }
        
        public override void onSelect() {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void onActivate() {
            // The order matters: listeners hear TabActivated before the history entry is pushed
            // and before any navigation starts.
            this.fireEvent(new com.daltedor.sharepoint.sidebar.tabs.TabEvent(com.daltedor.sharepoint.sidebar.tabs.TabEventType.TabActivated));
            this.recordHistoryItem();
            if (this._navigateOnActivate) {
                // The flag is cleared before navigating, so only the first activation loads the
                // URL, even if navigate throws.
                this._navigateOnActivate = false;
                this._browserHost.navigate(this._browserURL);
            }
            else {
                // Later activations keep the current page and only let the host rerun its process
                // if it judges that necessary.
                this._browserHost.rerunProcessIfNeeded();
            }
        }
        
        public override bool onDeselect() {
            return true;
        }
        
        public override bool hasUpdates() {
            return false;
        }
        
        public override bool shouldHide() {
            return false;
        }
        
        public override bool selectOnStartup() {
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override org.eclipse.swt.widgets.Composite createContainer(org.eclipse.swt.widgets.Composite parent, int style) {
            com.daltedor.common.controls.TightContainer container;
            // getContainerMargin supplies both margin arguments, so with the default both are 1.
            container = new com.daltedor.common.controls.TightContainer(parent, style, 1, this.getContainerMargin(), this.getContainerMargin());
            container.setBackground(com.daltedor.sharepoint.sidebar.Constants.getTabBackground());
            return container;
        }
        
        protected internal override void onSocialServerChanged(com.daltedor.utils.IProperties prms) {
        }
        
        protected internal override void onCollageEnable() {
        }
        
        protected internal override void onBusinessCardChanged() {
        }
        
        protected internal override org.eclipse.swt.widgets.Composite getPersonalControlParent() {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void disposeInternal() {
            // The browser host is disposed before the base class tears down the rest of the tab.
            this._browserHost.dispose();
            base.disposeInternal();
        }
        
        public virtual string commandSync(string commandName, string[] commandArgs) {
            // The default reply to a synchronous command is an empty string; subclasses override
            // this to return a result.
            return "";
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void hideSearchPanel(bool hide) {
            // The navigation panel's parent is laid out again, including all descendants, only
            // when setVisibleAndExclude returns true. Passing hide=true asks for the panel to
            // become invisible.
            if (com.daltedor.common.JUIUtil.setVisibleAndExclude(this._sidebar.getNavigationPanel(), !hide)) {
                this._sidebar.getNavigationPanel().getParent().layout(true, true);
            }
        }
    }
}
