// Stand-in for org.eclipse.swt.widgets.Menu (menu bar, pop-up or drop-down menu holding MenuItems).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Menu : Widget
    {
        internal readonly List<MenuItem> items = new List<MenuItem>();
        private readonly Decorations parent;
        internal MenuItem cascade;
        private MenuItem defaultItem;
        private bool visible, enabled = true;
        private int x, y;
        private bool hasLocation;

        public Menu(Control parent) : this(checkNull(parent).getShell(), SWT.POP_UP) { }

        public Menu(Decorations parent, int style) : base(parent, checkBits(style, SWT.POP_UP, SWT.BAR, SWT.DROP_DOWN, 0, 0, 0))
        {
            this.parent = parent;
        }

        public Menu(Menu parentMenu) : this(checkNull(parentMenu).parent, SWT.DROP_DOWN) { }

        private static T checkNull<T>(T o) where T : class
        {
            if (o == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return o;
        }

        public virtual Decorations getParent() { checkWidget(); return parent; }
        public virtual Shell getShell() { checkWidget(); return parent.getShell(); }
        public virtual Menu getParentMenu() { checkWidget(); return cascade?.parent; }

        public virtual MenuItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual MenuItem[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual void setDefaultItem(MenuItem item) { checkWidget(); defaultItem = item; }

        public virtual bool isEnabled()
        {
            checkWidget();
            var parentMenu = getParentMenu();
            return enabled && (parentMenu == null || parentMenu.isEnabled());
        }

        public virtual bool getVisible() { checkWidget(); return visible; }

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

        public virtual void addMenuListener(MenuListener l) => addTypedListener(l, SWT.Hide, SWT.Show);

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
