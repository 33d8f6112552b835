// Stand-in for org.eclipse.swt.widgets.Menu (menu bar, pop-up or drop-down menu holding MenuItems).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Menu : Widget
    {
        private static long nextHandle = 0x30000;
        public long handle = System.Threading.Interlocked.Increment(ref nextHandle);
        internal readonly List<MenuItem> items = new List<MenuItem>();
        private readonly Decorations parent;
        internal MenuItem cascade;
        private MenuItem defaultItem;
        private bool visible, enabled = true;
        private int x, y;
        private bool hasLocation;
        private int orientation;

        public Menu(Control parent) : this(checkNull(parent).getShell(), SWT.POP_UP) { }

        public Menu(Decorations parent, int style) : base(parent, checkBits(style, SWT.POP_UP, SWT.BAR, SWT.DROP_DOWN, 0, 0, 0))
        {
            this.parent = parent;
        }

        public Menu(Menu parentMenu) : this(checkNull(parentMenu).parent, SWT.DROP_DOWN) { }

        public Menu(MenuItem parentItem) : this(checkNull(parentItem).parent) { }

        private static T checkNull<T>(T o) where T : class
        {
            if (o == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return o;
        }

        public virtual Decorations getParent() { checkWidget(); return parent; }
        public virtual Shell getShell() { checkWidget(); return parent.getShell(); }
        public virtual MenuItem getParentItem() { checkWidget(); return cascade; }
        public virtual Menu getParentMenu() { checkWidget(); return cascade?.parent; }

        public virtual MenuItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual MenuItem[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual int indexOf(MenuItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return items.IndexOf(item);
        }

        public virtual MenuItem getDefaultItem() { checkWidget(); return defaultItem; }
        public virtual void setDefaultItem(MenuItem item) { checkWidget(); defaultItem = item; }

        public virtual bool getEnabled() { checkWidget(); return enabled; }
        public virtual bool isEnabled()
        {
            checkWidget();
            var parentMenu = getParentMenu();
            return enabled && (parentMenu == null || parentMenu.isEnabled());
        }
        public virtual void setEnabled(bool enabled) { checkWidget(); this.enabled = enabled; }

        public virtual bool getVisible() { checkWidget(); return visible; }
        public virtual bool isVisible() { checkWidget(); return visible; }

        /// <summary>Showing or hiding the menu sends Show or Hide to its menu listeners.</summary>
        public virtual void setVisible(bool visible)
        {
            checkWidget();
            if ((style & (SWT.BAR | SWT.DROP_DOWN)) != 0 || this.visible == visible) return;
            this.visible = visible;
            sendEvent(visible ? SWT.Show : SWT.Hide);
        }

        public virtual void setLocation(int x, int y)
        {
            checkWidget();
            if ((style & (SWT.BAR | SWT.DROP_DOWN)) != 0) return;
            this.x = x; this.y = y; hasLocation = true;
        }

        public virtual void setLocation(Point location)
        {
            if (location == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setLocation(location.x, location.y);
        }

        public virtual int getOrientation() { checkWidget(); return orientation != 0 ? orientation : SWT.LEFT_TO_RIGHT; }
        public virtual void setOrientation(int orientation) { checkWidget(); this.orientation = orientation; }

        public virtual void addMenuListener(MenuListener l) => addTypedListener(l, SWT.Hide, SWT.Show);
        public virtual void removeMenuListener(MenuListener l) => removeTypedListener(l, SWT.Hide, SWT.Show);
        public virtual void addHelpListener(HelpListener l) => addTypedListener(l, SWT.Help);
        public virtual void removeHelpListener(HelpListener l) => removeTypedListener(l, SWT.Help);

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
        }

        internal override void releaseParent()
        {
            if (cascade != null && !cascade.isDisposed() && cascade.menu == this) cascade.menu = null;
            if (parent != null && !parent.isDisposed() && parent.getMenuBar() == this) parent.setMenuBar(null);
        }
    }
}
