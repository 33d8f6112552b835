// Stand-in for org.eclipse.swt.dnd.DragSourceListener.
namespace org.eclipse.swt.dnd
{
    public interface DragSourceListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void dragStart(DragSourceEvent @event);
        void dragSetData(DragSourceEvent @event);
        void dragFinished(DragSourceEvent @event);
    }
}
