// Stand-in for org.eclipse.jface.viewers.TreeExpansionEvent (JFace): the element a tree viewer expanded or collapsed

namespace org.eclipse.jface.viewers
{
    public class TreeExpansionEvent : java.util.EventObject
    {
        private readonly object element;

        public TreeExpansionEvent(AbstractTreeViewer source, object element) : base(source) { this.element = element; }

        public virtual object getElement() => element;
    }
}
