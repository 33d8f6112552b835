// Stand-in for org.eclipse.swt.dnd.DNDListener (SWT's internal typed listener routing DND events).
using org.eclipse.swt.@internal;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    internal class DNDListener : TypedListener
    {
        internal DNDListener(SWTEventListener listener) : base(listener) { }

        public override void handleEvent(Event e)
        {
            var d = e as DNDEvent;
            if (d == null) return;
            if (eventListener is DropTargetListener t)
            {
                var te = new DropTargetEvent(d);
                switch (e.type)
                {
                    case DND.DragEnter: t.dragEnter(te); break;
                    case DND.DragLeave: t.dragLeave(te); break;
                    case DND.DragOver: t.dragOver(te); break;
                    case DND.DragOperationChanged: t.dragOperationChanged(te); break;
                    case DND.Drop: t.drop(te); break;
                    case DND.DropAccept: t.dropAccept(te); break;
                    default: return;
                }
                te.updateEvent(d);
            }
            else if (eventListener is DragSourceListener s)
            {
                var se = new DragSourceEvent(d);
                switch (e.type)
                {
                    case DND.DragStart: s.dragStart(se); break;
                    case DND.DragSetData: s.dragSetData(se); break;
                    case DND.DragEnd: s.dragFinished(se); break;
                    default: return;
                }
                se.updateEvent(d);
            }
        }
    }
}
