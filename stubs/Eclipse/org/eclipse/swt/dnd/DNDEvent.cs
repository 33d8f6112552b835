// Stand-in for org.eclipse.swt.dnd.DNDEvent (SWT's internal untyped drag-and-drop event; the project reaches it by
// reflection).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    internal class DNDEvent : Event
    {
        public TransferData dataType;
        public TransferData[] dataTypes;
        public int operations, feedback, offsetX, offsetY;
        public Image image;
    }
}
