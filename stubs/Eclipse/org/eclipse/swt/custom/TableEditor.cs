// Stand-in for org.eclipse.swt.custom.TableEditor (an editor control placed over a Table cell).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class TableEditor : ControlEditor
    {
        private readonly Table table;
        private TableItem item;
        private int column = -1;

        public TableEditor(Table table) : base(table) { this.table = table; }

        internal override Rectangle cellBounds() =>
            item == null || item.isDisposed() || column < -1 ? new Rectangle(0, 0, 0, 0) : item.getBounds(System.Math.Max(0, column));

        public virtual void setItem(TableItem item) { this.item = item; layout(); }

        public virtual void setEditor(Control editor, TableItem item, int column)
        {
            this.item = item;
            this.column = column;
            setEditor(editor);
        }
    }
}
