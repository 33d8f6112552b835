// Stand-in for org.eclipse.swt.dnd.DragSourceEvent (state of a drag started from a DragSource).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.dnd
{
    public class DragSourceEvent : TypedEvent
    {
        public int detail, x, y, offsetX, offsetY;
        public bool doit;
        public TransferData dataType;
        public Image image;

        internal DragSourceEvent(DNDEvent e) : base(e)
        {
            data = e.data;
            detail = e.detail; doit = e.doit; dataType = e.dataType; x = e.x; y = e.y; image = e.image;
            offsetX = e.offsetX; offsetY = e.offsetY;
        }

        internal void updateEvent(DNDEvent e)
        {
            e.widget = widget; e.time = time; e.data = data; e.detail = detail; e.doit = doit; e.dataType = dataType;
            e.x = x; e.y = y; e.image = image; e.offsetX = offsetX; e.offsetY = offsetY;
        }
    }
}
