// Stand-in for org.eclipse.swt.dnd.DragSourceAdapter (empty DragSourceListener).
namespace org.eclipse.swt.dnd
{
    public class DragSourceAdapter : java.lang.Object, DragSourceListener
    {
        public virtual void dragStart(DragSourceEvent @event) { }
        public virtual void dragSetData(DragSourceEvent @event) { }
        public virtual void dragFinished(DragSourceEvent @event) { }
    }
}
