// Stand-in for org.eclipse.jface.viewers.ISelectionChangedListener (JFace): told when a selection changes

namespace org.eclipse.jface.viewers
{
    public interface ISelectionChangedListener
    {
        void selectionChanged(SelectionChangedEvent @event);
    }
}
