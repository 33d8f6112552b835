// Stand-in for org.eclipse.jface.viewers.SelectionChangedEvent (JFace): a selection provider's new selection

namespace org.eclipse.jface.viewers
{
    public class SelectionChangedEvent : java.util.EventObject
    {
        protected internal ISelection selection;

        public SelectionChangedEvent(ISelectionProvider source, ISelection selection) : base(source)
        {
            this.selection = selection ?? throw new java.lang.IllegalArgumentException();
        }

        protected SelectionChangedEvent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual ISelection getSelection() => selection;
    }
}
