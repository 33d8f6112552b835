// Stand-in for org.eclipse.nebula.widgets.grid.GridItem (Nebula widgets): a row of a Grid, with its own height
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.grid
{
    public class GridItem : Item
    {
        private readonly Grid parent;
        private int height;

        public GridItem(Grid parent, int style) : this(parent, style, -1) { }

        public GridItem(Grid parent, int style, int index) : base(parent, style, index)
        {
            this.parent = parent;
            height = parent.getItemHeight();
            parent.addItem(this, index);
        }

        public virtual Grid getParent() => parent;

        public virtual int getHeight() => height;

        public virtual void setHeight(int newHeight)
        {
            if (newHeight < 1) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            height = newHeight;
            parent.redraw();
        }

        internal void clear()
        {
            text = "";
            image = null;
        }

        public override void dispose()
        {
            if (isDisposed()) return;
            parent.removeItem(this);
            base.dispose();
        }
    }
}
