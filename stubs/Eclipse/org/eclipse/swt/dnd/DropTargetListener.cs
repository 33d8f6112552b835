// Stand-in for org.eclipse.swt.dnd.DropTargetListener.
namespace org.eclipse.swt.dnd
{
    public interface DropTargetListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void dragEnter(DropTargetEvent @event);
        void dragLeave(DropTargetEvent @event);
        void dragOperationChanged(DropTargetEvent @event);
        void dragOver(DropTargetEvent @event);
        void drop(DropTargetEvent @event);
        void dropAccept(DropTargetEvent @event);
    }
}
