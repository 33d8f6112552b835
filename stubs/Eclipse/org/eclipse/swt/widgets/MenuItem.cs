// Stand-in for org.eclipse.swt.widgets.MenuItem (push, check, radio, cascade or separator entry of a Menu).
using org.eclipse.swt.events;

namespace org.eclipse.swt.widgets
{
    public class MenuItem : Item
    {
        internal readonly Menu parent;
        internal Menu menu;
        private bool enabled = true, selection;
        private int accelerator;
        private string toolTipText;

        public MenuItem(Menu parent, int style) : this(parent, style, -1) { }

        public MenuItem(Menu parent, int style, int index)
            : base(parent, checkBits(style, SWT.PUSH, SWT.CHECK, SWT.RADIO, SWT.SEPARATOR, SWT.CASCADE, 0))
        {
            this.parent = parent;
            if (index == -1) parent.items.Add(this);
            else
            {
                if (index < 0 || index > parent.items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
                parent.items.Insert(index, this);
            }
        }

        public virtual Menu getParent() { checkWidget(); return parent; }
        public virtual Menu getMenu() { checkWidget(); return menu; }

        public virtual void setMenu(Menu menu)
        {
            checkWidget();
            if ((style & SWT.CASCADE) == 0) SWT.error(SWT.ERROR_MENUITEM_NOT_CASCADE);
            if (menu != null)
            {
                if (menu.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
                if ((menu.style & SWT.DROP_DOWN) == 0) SWT.error(SWT.ERROR_MENU_NOT_DROP_DOWN);
            }
            if (this.menu != null) this.menu.cascade = null;
            this.menu = menu;
            if (menu != null) menu.cascade = this;
        }

        public virtual bool isEnabled() { checkWidget(); return enabled && parent.isEnabled(); }
        public virtual void setEnabled(bool enabled) { checkWidget(); this.enabled = enabled; }

        public virtual bool getSelection() { checkWidget(); return selection; }
        public virtual void setSelection(bool selected)
        {
            checkWidget();
            if ((style & (SWT.CHECK | SWT.RADIO)) != 0) selection = selected;
        }

        public virtual void setAccelerator(int accelerator) { checkWidget(); this.accelerator = accelerator; }
        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }

        public override void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.SEPARATOR) != 0) return;
            base.setText(text);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override void releaseChildren()
        {
            if (menu != null && !menu.isDisposed()) menu.dispose();
            menu = null;
        }

        internal override void releaseParent() => parent.items.Remove(this);
    }
}
