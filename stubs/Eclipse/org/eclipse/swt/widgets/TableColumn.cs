// Stand-in for org.eclipse.swt.widgets.TableColumn (header text/image, width and alignment of a Table column).
using System.Collections.Generic;
using System.Linq;

namespace org.eclipse.swt.widgets
{
    public class TableColumn : ColumnItem<Table>
    {
        public TableColumn(Table parent, int style) : this(parent, style, -1) { }

        public TableColumn(Table parent, int style, int index) : base(parent, style) { parent.addColumn(this, index); }

        internal override int columnIndex() => parent.columns.IndexOf(this);
        internal override IEnumerable<Cells> rows() => parent.items.Select(i => i.cells);
        internal override void releaseParent() => parent.removeColumn(this);
    }
}
