// Stand-in for org.eclipse.swt.widgets.TreeColumn (header text/image, width and alignment of a Tree column).
using System.Collections.Generic;
using System.Linq;

namespace org.eclipse.swt.widgets
{
    public class TreeColumn : ColumnItem<Tree>
    {
        public TreeColumn(Tree parent, int style) : this(parent, style, -1) { }

        public TreeColumn(Tree parent, int style, int index) : base(parent, style) { parent.addColumn(this, index); }

        internal override int columnIndex() => parent.columns.IndexOf(this);
        internal override IEnumerable<Cells> rows() => parent.visibleItems().Select(i => i.cells);
        internal override void releaseParent() => parent.removeColumn(this);
    }
}
