// Stand-in for org.eclipse.jface.viewers.TextCellEditor (JFace): a cell editor over a Text field
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public class TextCellEditor : CellEditor
    {
        protected internal Text text;

        public TextCellEditor(Composite parent) : this(parent, SWT.SINGLE) { }

        public TextCellEditor(Composite parent, int style) : base(parent, style) { }

        protected internal override Control createControl(Composite parent)
        {
            text = new Text(parent, getStyle());
            var l = new Events(this);
            text.addListener(SWT.DefaultSelection, l);
            text.addListener(SWT.KeyDown, l);
            text.addListener(SWT.FocusOut, l);
            text.addListener(SWT.Modify, l);
            text.addListener(SWT.Traverse, l);
            text.setFont(parent.getFont());
            text.setBackground(parent.getBackground());
            text.setText("");
            return text;
        }

        private sealed class Events : java.lang.Object, Listener
        {
            private readonly TextCellEditor owner;
            internal Events(TextCellEditor owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                switch (e.type)
                {
                    case SWT.DefaultSelection: owner.handleDefaultSelection(new SelectionEvent(e)); break;
                    case SWT.KeyDown: owner.keyReleaseOccured(new KeyEvent(e)); break;
                    case SWT.FocusOut: owner.focusLost(); break;
                    case SWT.Modify: owner.editOccured(new ModifyEvent(e)); break;
                    case SWT.Traverse:
                        if (e.detail == SWT.TRAVERSE_ESCAPE || e.detail == SWT.TRAVERSE_RETURN) e.doit = false;
                        break;
                }
            }
        }

        protected internal virtual void handleDefaultSelection(SelectionEvent @event)
        {
            fireApplyEditorValue();
            deactivate();
        }

        protected internal virtual void editOccured(ModifyEvent e)
        {
            string value = text.getText() ?? "";
            bool oldValid = isValueValid();
            bool newValid = isCorrect(value);
            valueChanged(oldValid, newValid);
        }

        protected internal override object doGetValue() => text.getText();

        protected internal override void doSetFocus()
        {
            if (text == null) return;
            text.selectAll();
            text.setFocus();
        }

        protected internal override void doSetValue(object value) => text?.setText(value == null ? "" : value.ToString());

        protected internal override void keyReleaseOccured(KeyEvent keyEvent)
        {
            if (keyEvent.character == '\r' && (text.getStyle() & SWT.MULTI) != 0 && (keyEvent.stateMask & SWT.CTRL) != 0) return;
            base.keyReleaseOccured(keyEvent);
        }

        public override LayoutData getLayoutData()
        {
            LayoutData data = base.getLayoutData();
            if ((getStyle() & SWT.MULTI) != 0) data.verticalAlignment = SWT.TOP;
            return data;
        }
    }
}
