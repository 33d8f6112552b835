/*
 * Shows a popup menu of the items that do not fit on screen, each time a selection event arrives.
 * Subclasses supply the full item list, how many leading items are already visible, and how one
 * item becomes a menu entry. On every selection the menu is rebuilt from the items past that count
 * and opened at the event point, converted to screen coordinates. The menu manager is kept between
 * selections only so that it can be disposed before the next rebuild or on dispose.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
    using global::System.Collections.Generic;
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::org.eclipse.swt.widgets;
    using global::org.eclipse.swt.events;
    using global::org.eclipse.jface.action;
    using global::java.util;
    using List = global::java.util.List;
    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.ui.services;
    
    [Implements(new string[] {
                "org.eclipse.ui.services.IDisposable"})]
    public abstract class ActionsPopup : SelectionAdapter, IDisposable
    {
        // Owns each context menu and converts event coordinates to screen coordinates; it is set
        // to null by dispose.
        private Control _parent;
        private Menu _menu;
        private MenuManager _menuManager;
        
        [LineNumberTable(new byte[] {
                    159, 137, 66, 137, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionsPopup(Control parent) {
            this._parent = parent;
        }
        
        [LineNumberTable(new byte[] {
                    159, 136, 162, 136, 105, 140, 108, 152, 104, 133,
                    20, 238, 69, 140, 126, 120, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void widgetSelected(SelectionEvent @event) {
            // Items below this index are skipped: with a count of 3 and 5 items, the menu holds
            // items 3 and 4. If the count is at least the list size, an empty menu is still shown.
            int visibleItemsCount = this.getVisibleItemsCount();
            // The previous manager is disposed first, so repeated clicks replace the menu instead
            // of piling up new ones.
            if (this._menuManager != null) {
                this._menuManager.dispose();
            }
            this._menuManager = new MenuManager();
            this._menu = this._menuManager.createContextMenu(this._parent);
            List items = this.getItems();
            for (
                int i = visibleItemsCount; 
                i < items.size(); 
                i++) {
                this.addAction(this._menuManager, items.get(i));
            }
            // Builds the menu entries for the actions just added before the menu is made visible.
            this._menuManager.update();
            // The event's x and y are relative to the parent, but setLocation takes screen
            // coordinates.
            Point location = this._parent.toDisplay(new Point(@event.x, @event.y));
            this._menu.setLocation(location.x, location.y);
            this._menu.setVisible(true);
        }
        
        [LineNumberTable(new byte[] {
                    159, 129, 130, 137, 108, 136, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void dispose() {
            if (this._menuManager != null) {
                this._menuManager.dispose();
                this._menuManager = null;
            }
            this._parent = null;
        }
        
        // Number of leading items from getItems that the menu leaves out.
        protected internal abstract int getVisibleItemsCount();
        
        protected internal abstract List getItems();
        
        // Adds one entry for the given item to the manager.
        protected internal abstract void addAction(MenuManager mm, object obj);
    }
}
