// Stand-in for org.eclipse.nebula.widgets.grid.GridEditor (Nebula widgets): keeps an editor control over a cell of a Grid
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.grid
{
    public class GridEditor : ControlEditor
    {
        private readonly Grid grid;
        private GridItem item;
        private int column;

        public GridEditor(Grid grid) : base(grid) { this.grid = grid; }

        public virtual void setItem(GridItem item)
        {
            this.item = item;
            layout();
        }

        public virtual void setEditor(Control editor, GridItem item, int column)
        {
            this.item = item;
            this.column = column;
            setEditor(editor);
        }

        internal override Rectangle cellBounds() =>
            item == null || item.isDisposed() ? new Rectangle(0, 0, 0, 0) : grid.getCellBounds(item, column);
    }
}
