// Stand-in for org.eclipse.jface.action.MenuManager (JFace): builds an SWT menu (menu bar, pop-up or cascade) from its items each time the menu shows
using org.eclipse.swt;
using org.eclipse.jface.resource;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public class MenuManager : ContributionManager, IMenuManager
    {
        private readonly string id;
        private string menuText;
        private readonly ImageDescriptor image;
        private Image createdImage;
        private Menu menu;
        private MenuItem menuItem;
        private bool removeAllWhenShown;
        private bool visible = true;
        private IContributionManager parent;
        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();
        private readonly Listener menuListener;

        public MenuManager() : this(null, null, null) { }

        public MenuManager(string text) : this(text, null, null) { }

        public MenuManager(string text, string id) : this(text, null, id) { }

        public MenuManager(string text, ImageDescriptor image, string id)
        {
            menuText = text;
            this.image = image;
            this.id = id;
            menuListener = new MenuEvents(this);
        }

        private sealed class MenuEvents : java.lang.Object, Listener
        {
            private readonly MenuManager owner;
            internal MenuEvents(MenuManager owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                if (e.type == SWT.Show) owner.handleAboutToShow();
                else if (e.type == SWT.Hide) owner.fireAboutToHide();
                else if (e.type == SWT.Dispose && e.widget == owner.menu) owner.menu = null;
                else if (e.type == SWT.Dispose && e.widget == owner.menuItem) owner.menuItem = null;
            }
        }

        public virtual void addMenuListener(IMenuListener listener) => listeners.add(listener);

        public virtual void removeMenuListener(IMenuListener listener) => listeners.remove(listener);

        public virtual Menu createContextMenu(Control parent)
        {
            if (!menuExist())
            {
                menu = new Menu(parent);
                initializeMenu();
            }
            return menu;
        }

        public virtual Menu createMenuBar(Decorations parent)
        {
            if (!menuExist())
            {
                menu = new Menu(parent, SWT.BAR);
                initializeMenu();
                update(false);
            }
            return menu;
        }

        private void initializeMenu()
        {
            menu.addListener(SWT.Show, menuListener);
            menu.addListener(SWT.Hide, menuListener);
            menu.addListener(SWT.Dispose, menuListener);
            markDirty();
        }

        private bool menuExist() => menu != null && !menu.isDisposed();

        public virtual string getMenuText() => menuText;

        /// <summary>Runs the about-to-show listeners (after emptying the menu when asked) and rebuilds the menu.</summary>
        private void handleAboutToShow()
        {
            if (removeAllWhenShown) removeAll();
            foreach (IMenuListener l in listeners.getListeners()) l.menuAboutToShow(this);
            update(false, false);
        }

        private void fireAboutToHide()
        {
            foreach (object l in listeners.getListeners()) (l as IMenuListener2)?.menuAboutToHide(this);
        }

        public virtual void setRemoveAllWhenShown(bool removeAll) { removeAllWhenShown = removeAll; }

        public virtual string getId() => id;

        public virtual void setParent(IContributionManager manager) { parent = manager; }

        public virtual bool isEnabled() => true;

        public virtual bool isGroupMarker() => false;

        public virtual bool isSeparator() => false;

        public virtual bool isVisible() => visible && (removeAllWhenShown || !isEmpty() || listeners.size() > 0);

        public virtual void setVisible(bool visible) { this.visible = visible; }

        public virtual void fill(ToolBar parent, int index) { }

        /// <summary>Adds a cascade item whose drop-down menu this manager fills.</summary>
        public virtual void fill(Menu parent, int index)
        {
            if (menuItem != null && !menuItem.isDisposed()) return;
            menuItem = index >= 0 ? new MenuItem(parent, SWT.CASCADE, index) : new MenuItem(parent, SWT.CASCADE);
            menuItem.setText(menuText ?? "");
            menuItem.setData(this);
            menuItem.addListener(SWT.Dispose, menuListener);
            if (image != null)
            {
                createdImage = image.createImage(false, parent.getDisplay());
                menuItem.setImage(createdImage);
            }
            if (!menuExist()) menu = new Menu(parent);
            menuItem.setMenu(menu);
            initializeMenu();
            update(true, false);
        }

        public virtual IMenuManager findMenuUsingPath(string path) => findUsingPath(path) as IMenuManager;

        /// <summary>The item at the '/'-separated path of ids through sub-menus.</summary>
        public virtual IContributionItem findUsingPath(string path)
        {
            int sep = path.IndexOf('/');
            if (sep < 0) return find(path);
            IMenuManager sub = find(path.Substring(0, sep)) as IMenuManager;
            return sub?.findUsingPath(path.Substring(sep + 1));
        }

        public override void update(bool force) => update(force, false);

        public virtual void update() => updateMenuItem();

        public virtual void updateAll(bool force) => update(force, true);

        /// <summary>Rebuilds the SWT menu's items from the visible contribution items (separators collapsed).</summary>
        protected internal virtual void update(bool force, bool recursive)
        {
            if (!menuExist() || (!force && !isDirty())) return;
            foreach (MenuItem mi in menu.getItems())
                if (!mi.isDisposed()) mi.dispose();
            bool lastWasSeparator = true;
            IContributionItem pendingSeparator = null;
            foreach (IContributionItem item in getItems())
            {
                if (!item.isVisible()) continue;
                if (item.isSeparator())
                {
                    if (!lastWasSeparator) pendingSeparator = item;
                    continue;
                }
                if (item.isGroupMarker()) continue;
                if (pendingSeparator != null)
                {
                    pendingSeparator.fill(menu, -1);
                    pendingSeparator = null;
                }
                item.fill(menu, -1);
                lastWasSeparator = false;
                if (recursive && item is IMenuManager sub) sub.updateAll(force);
            }
            setDirty(false);
            updateMenuItem();
        }

        private void updateMenuItem()
        {
            if (menuItem != null && !menuItem.isDisposed()) menuItem.setEnabled(true);
        }

        public virtual void dispose()
        {
            if (menuExist()) menu.dispose();
            menu = null;
            if (menuItem != null && !menuItem.isDisposed()) menuItem.dispose();
            menuItem = null;
            createdImage?.dispose();
            createdImage = null;
            foreach (IContributionItem item in getItems()) item.dispose();
        }
    }
}
