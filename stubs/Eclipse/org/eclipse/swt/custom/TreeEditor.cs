// Stand-in for org.eclipse.swt.custom.TreeEditor (an editor control placed over a Tree cell).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class TreeEditor : ControlEditor
    {
        private readonly Tree tree;
        private TreeItem item;
        private int column;

        public TreeEditor(Tree tree) : base(tree) { this.tree = tree; }

        internal override Rectangle cellBounds() =>
            item == null || item.isDisposed() ? new Rectangle(0, 0, 0, 0) : item.getBounds(column);

        public virtual TreeItem getItem() => item;
        public virtual int getColumn() => column;

        public virtual void setEditor(Control editor, TreeItem item, int column)
        {
            this.item = item;
            this.column = column;
            setEditor(editor);
        }

        public virtual void setEditor(Control editor, TreeItem item) => setEditor(editor, item, 0);
    }
}
