// Stand-in for org.eclipse.jface.viewers.TreeViewer (JFace): a tree viewer over an SWT Tree
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public class TreeViewer : AbstractTreeViewer
    {
        public TreeViewer(Composite parent, int style) : this(new Tree(parent, style)) { }

        public TreeViewer(Tree tree)
        {
            this.tree = tree;
            hookControl(tree);
        }

        public virtual Tree getTree() => tree;
    }
}
