/*
 * Drag-source callbacks for entering a target, given as a LONG, and for leaving it.
 */
namespace com.daltedor.common.dnd
{
    using global::org.eclipse.swt.@internal;

    public interface DragSourceNotify
    {
        void dragEnterTarget(LONG @long);
        
        void dragLeaveTarget();
    }
}
