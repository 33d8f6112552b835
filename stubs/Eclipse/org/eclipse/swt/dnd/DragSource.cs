// Stand-in for org.eclipse.swt.dnd.DragSource (makes a control a drag source: transfers, listeners, effect). No native
// drag starts here; events reach the listeners when raised with notifyListeners.
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    public class DragSource : Widget
    {
        private readonly Control control;
        private Transfer[] transferAgents = new Transfer[0];
        private DragSourceEffect dragEffect;
        private readonly List<DragSourceListener> listeners = new List<DragSourceListener>();
        private readonly Listener controlListener;

        public DragSource(Control control, int style) : base(control, style)
        {
            this.control = control;
            if (control.getData(DND.DRAG_SOURCE_KEY) != null) DND.error(DND.ERROR_CANNOT_INIT_DRAG);
            control.setData(DND.DRAG_SOURCE_KEY, this);
            controlListener = new DisposeWith(this);
            control.addListener(SWT.Dispose, controlListener);
            if (control is Table || control is Tree) dragEffect = new DragSourceEffect(control);
        }

        private sealed class DisposeWith : java.lang.Object, Listener
        {
            private readonly Widget owner;
            internal DisposeWith(Widget owner) { this.owner = owner; }
            public void handleEvent(Event e) { if (!owner.isDisposed()) owner.dispose(); }
        }

        public virtual void addDragListener(DragSourceListener listener)
        {
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            listeners.Add(listener);
            var typed = new DNDListener(listener);
            foreach (var t in new[] { DND.DragStart, DND.DragSetData, DND.DragEnd }) addListener(t, typed);
        }

        public virtual void setTransfer(params Transfer[] transferAgents) { this.transferAgents = transferAgents; }

        public virtual DragSourceEffect getDragSourceEffect() => dragEffect;

        protected internal override void releaseWidget()
        {
            if (!control.isDisposed())
            {
                control.removeListener(SWT.Dispose, controlListener);
                control.setData(DND.DRAG_SOURCE_KEY, null);
            }
            listeners.Clear();
            base.releaseWidget();
        }
    }
}
