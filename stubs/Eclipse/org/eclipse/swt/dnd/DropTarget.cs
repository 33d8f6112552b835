// Stand-in for org.eclipse.swt.dnd.DropTarget (makes a control a drop target: transfers, listeners, effect). No drags
// arrive from outside the process; events reach the listeners when raised with notifyListeners.
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    public class DropTarget : Widget
    {
        private readonly Control control;
        private Transfer[] transferAgents = new Transfer[0];
        private DropTargetEffect dropEffect;
        private readonly List<DropTargetListener> listeners = new List<DropTargetListener>();
        private readonly Listener controlListener;

        public DropTarget(Control control, int style) : base(control, style)
        {
            this.control = control;
            if (control.getData(DND.DROP_TARGET_KEY) != null) DND.error(DND.ERROR_CANNOT_INIT_DROP);
            control.setData(DND.DROP_TARGET_KEY, this);
            controlListener = new DisposeWith(this);
            control.addListener(SWT.Dispose, controlListener);
            if (control is Table || control is Tree) dropEffect = new DropTargetEffect(control);
        }

        private sealed class DisposeWith : java.lang.Object, Listener
        {
            private readonly Widget owner;
            internal DisposeWith(Widget owner) { this.owner = owner; }
            public void handleEvent(Event e) { if (!owner.isDisposed()) owner.dispose(); }
        }

        public virtual void addDropListener(DropTargetListener listener)
        {
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            listeners.Add(listener);
            var typed = new DNDListener(listener);
            foreach (var t in new[] { DND.DragEnter, DND.DragLeave, DND.DragOver, DND.DragOperationChanged, DND.Drop, DND.DropAccept })
                addListener(t, typed);
        }

        public virtual Transfer[] getTransfer() => transferAgents;

        public virtual void setTransfer(params Transfer[] transferAgents)
        {
            if (transferAgents == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.transferAgents = transferAgents;
        }

        public virtual DropTargetEffect getDropTargetEffect() => dropEffect;

        protected internal override void releaseWidget()
        {
            if (!control.isDisposed())
            {
                control.removeListener(SWT.Dispose, controlListener);
                control.setData(DND.DROP_TARGET_KEY, null);
            }
            listeners.Clear();
            base.releaseWidget();
        }
    }
}
