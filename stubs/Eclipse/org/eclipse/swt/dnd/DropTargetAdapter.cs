// Stand-in for org.eclipse.swt.dnd.DropTargetAdapter (empty DropTargetListener).
namespace org.eclipse.swt.dnd
{
    public class DropTargetAdapter : java.lang.Object, DropTargetListener
    {
        public virtual void dragEnter(DropTargetEvent @event) { }
        public virtual void dragLeave(DropTargetEvent @event) { }
        public virtual void dragOperationChanged(DropTargetEvent @event) { }
        public virtual void dragOver(DropTargetEvent @event) { }
        public virtual void drop(DropTargetEvent @event) { }
        public virtual void dropAccept(DropTargetEvent @event) { }
    }
}
