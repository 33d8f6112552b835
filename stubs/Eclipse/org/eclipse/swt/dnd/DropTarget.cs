// Stand-in for org.eclipse.swt.dnd.DropTarget (makes a control a drop target: transfers, listeners, effect). A drag
// from another program reaches it the way the system hands one to a window (DragEnter, DragOver, DragLeave, Drop).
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

        // What the system calls on the window's drop target (Windows' IDropTarget) while a drag from another program
        // passes over the control: the dragged data object's formats (each with its native value), the keys held
        // (MK_SHIFT 4, MK_CONTROL 8), the pointer in display coordinates and the effects the source allows. Each
        // answers the operation the listeners chose (DND.DROP_NONE: refused).
        private TransferData[] offered;

        public virtual int DragEnter(TransferData[] dataObject, int keyState, int x, int y, int effects)
        {
            offered = System.Array.FindAll(dataObject, d => System.Array.Exists(transferAgents, t => t.isSupportedType(d)));
            return offered.Length == 0 ? DND.DROP_NONE : send(DND.DragEnter, keyState, x, y, effects).detail;
        }

        // The same for another program's data object, whose formats OLE lists (see OleProxy).
        public virtual int DragEnter(System.Runtime.InteropServices.ComTypes.IDataObject dataObject, int keyState, int x, int y, int effects) =>
            DragEnter(@internal.ole.win32.OleProxy.Formats(dataObject), keyState, x, y, effects);

        public virtual int Drop(System.Runtime.InteropServices.ComTypes.IDataObject dataObject, int keyState, int x, int y, int effects) =>
            Drop(@internal.ole.win32.OleProxy.Formats(dataObject), keyState, x, y, effects);

        public virtual int DragOver(int keyState, int x, int y, int effects) =>
            offered == null || offered.Length == 0 ? DND.DROP_NONE : send(DND.DragOver, keyState, x, y, effects).detail;

        public virtual void DragLeave()
        {
            if (offered != null && offered.Length > 0) send(DND.DragLeave, 0, 0, 0, 0);
            offered = null;
        }

        public virtual int Drop(TransferData[] dataObject, int keyState, int x, int y, int effects)
        {
            int operation = DragOver(keyState, x, y, effects);
            DNDEvent e = operation == DND.DROP_NONE ? null : send(DND.DropAccept, keyState, x, y, effects, operation);
            Transfer transfer = e == null || e.detail == DND.DROP_NONE ? null : System.Array.Find(transferAgents, t => t.isSupportedType(e.dataType));
            if (transfer == null)
            {
                DragLeave();
                return DND.DROP_NONE;
            }
            TransferData data = System.Array.Find(dataObject, d => d.type == e.dataType.type) ?? e.dataType;
            e = send(DND.Drop, keyState, x, y, effects, e.detail, transfer.nativeToJava(data));
            offered = null;
            return e.detail;
        }

        private DNDEvent send(int type, int keyState, int x, int y, int effects, int detail = -1, object data = null)
        {
            var e = new DNDEvent
            {
                x = x, y = y, operations = effects, dataTypes = offered, dataType = offered[0], data = data,
                detail = detail >= 0 ? detail : (keyState & 12) == 12 ? DND.DROP_LINK : (keyState & 8) != 0 ? DND.DROP_COPY
                    : (keyState & 4) != 0 ? DND.DROP_MOVE : DND.DROP_DEFAULT
            };
            graphics.Point at = control.toControl(x, y);
            e.item = control is Tree tree ? tree.getItem(at) : control is Table table ? (Widget)table.getItem(at) : null;
            notifyListeners(type, e);
            if (e.detail == DND.DROP_DEFAULT) e.detail = (effects & DND.DROP_MOVE) != 0 ? DND.DROP_MOVE : DND.DROP_COPY;
            if ((e.detail & effects) == 0) e.detail = DND.DROP_NONE;
            return e;
        }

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
