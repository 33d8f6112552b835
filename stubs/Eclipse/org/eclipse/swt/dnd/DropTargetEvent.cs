// Stand-in for org.eclipse.swt.dnd.DropTargetEvent (state of a drag over / drop on a DropTarget).
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    public class DropTargetEvent : TypedEvent
    {
        public int x, y, detail, operations, feedback;
        public TransferData currentDataType;
        public TransferData[] dataTypes;
        public Widget item;

        internal DropTargetEvent(DNDEvent e) : base(e)
        {
            data = e.data;
            x = e.x; y = e.y; detail = e.detail; currentDataType = e.dataType; dataTypes = e.dataTypes;
            operations = e.operations; feedback = e.feedback; item = e.item;
        }

        internal void updateEvent(DNDEvent e)
        {
            e.widget = widget; e.time = time; e.data = data; e.x = x; e.y = y; e.detail = detail;
            e.dataType = currentDataType; e.dataTypes = dataTypes; e.operations = operations; e.feedback = feedback; e.item = item;
        }
    }
}
