// Stand-in for org.eclipse.nebula.widgets.grid.GridColumn (Nebula widgets): a column of a Grid
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.grid
{
    public class GridColumn : Item
    {
        private readonly Grid parent;
        private int width = 10;

        public GridColumn(Grid parent, int style) : base(parent, style)
        {
            this.parent = parent;
            parent.columns.Add(this);
        }

        public virtual int getWidth() => width;

        public virtual void setWidth(int width)
        {
            this.width = width;
            parent.redraw();
        }

        public override void dispose()
        {
            if (isDisposed()) return;
            parent.columns.Remove(this);
            base.dispose();
        }
    }
}
