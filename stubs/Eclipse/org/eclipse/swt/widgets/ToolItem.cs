// Stand-in for org.eclipse.swt.widgets.ToolItem (push, check, radio, drop-down or separator item of a ToolBar).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ToolItem : Item
    {
        private readonly ToolBar parent;
        private string toolTipText;
        private bool enabled = true, selection;
        private int width = -1;

        public ToolItem(ToolBar parent, int style) : this(parent, style, -1) { }

        public ToolItem(ToolBar parent, int style, int index)
            : base(parent, checkBits(style, SWT.PUSH, SWT.CHECK, SWT.RADIO, SWT.SEPARATOR, SWT.DROP_DOWN, 0))
        {
            this.parent = parent;
            if (index == -1) parent.items.Add(this);
            else
            {
                if (index < 0 || index > parent.items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
                parent.items.Insert(index, this);
            }
        }

        internal Point itemSize()
        {
            if ((style & SWT.SEPARATOR) != 0) return new Point(width >= 0 ? width : 8, 22);
            var t = text.Length > 0 ? GC.extent(parent.getFont(), text, SWT.DRAW_MNEMONIC) : new Point(0, 0);
            var ib = image != null ? image.getBounds() : new Rectangle(0, 0, 16, 16);
            int w = ib.width + (t.x > 0 ? t.x + 4 : 0) + 7 + ((style & SWT.DROP_DOWN) != 0 ? 13 : 0);
            return new Point(w, System.Math.Max(ib.height, t.y) + 6);
        }

        public virtual ToolBar getParent() { checkWidget(); return parent; }
        public virtual Rectangle getBounds() { checkWidget(); return parent.itemBounds(this); }
        public virtual void setEnabled(bool enabled) { checkWidget(); this.enabled = enabled; }
        public virtual bool getSelection() { checkWidget(); return (style & (SWT.CHECK | SWT.RADIO)) != 0 && selection; }
        public virtual void setSelection(bool selected) { checkWidget(); if ((style & (SWT.CHECK | SWT.RADIO)) != 0) selection = selected; }
        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }

        public override void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.SEPARATOR) == 0) base.setText(text);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override void releaseParent() => parent.items.Remove(this);
    }
}
