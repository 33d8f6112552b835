// Stand-in for org.eclipse.jface.viewers.DialogCellEditor (JFace): a cell editor showing the value beside a "..." button that opens a dialog for a new value
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public abstract class DialogCellEditor : CellEditor
    {
        private Composite editor;
        private Control contents;
        private Label defaultLabel;
        private Button button;
        private object value;

        protected DialogCellEditor(Composite parent, int style) : base(parent, style) { }

        protected internal virtual Button createButton(Composite parent)
        {
            Button result = new Button(parent, SWT.DOWN);
            result.setText("...");
            return result;
        }

        protected internal virtual Control createContents(Composite cell)
        {
            defaultLabel = new Label(cell, SWT.LEFT);
            defaultLabel.setFont(cell.getFont());
            defaultLabel.setBackground(cell.getBackground());
            return defaultLabel;
        }

        protected internal override Control createControl(Composite parent)
        {
            editor = new Composite(parent, getStyle());
            editor.setFont(parent.getFont());
            editor.setBackground(parent.getBackground());
            GridLayout layout = new GridLayout(2, false);
            layout.marginWidth = 0;
            layout.marginHeight = 0;
            layout.horizontalSpacing = 0;
            editor.setLayout(layout);
            contents = createContents(editor);
            updateContents(value);
            button = createButton(editor);
            button.setFont(parent.getFont());
            button.addListener(SWT.Selection, new Pressed(this));
            setValueValid(true);
            return editor;
        }

        private sealed class Pressed : java.lang.Object, Listener
        {
            private readonly DialogCellEditor owner;
            internal Pressed(DialogCellEditor owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.buttonPressed();
        }

        /// <summary>Opens the dialog; a non-null answer becomes the editor's value and is applied.</summary>
        private void buttonPressed()
        {
            object newValue = openDialogBox(editor);
            if (newValue == null) return;
            bool newValidState = isCorrect(newValue);
            if (newValidState)
            {
                markDirty();
                doSetValue(newValue);
            }
            else setErrorMessage(java.text.MessageFormat.format(getErrorMessage() ?? "", new object[] { newValue.ToString() }));
            fireApplyEditorValue();
        }

        protected internal abstract object openDialogBox(Control cellEditorWindow);

        protected internal virtual Label getDefaultLabel() => defaultLabel;

        protected internal virtual void updateContents(object value)
        {
            if (defaultLabel == null) return;
            defaultLabel.setText(value == null ? "" : value.ToString());
        }

        protected internal override object doGetValue() => value;

        protected internal override void doSetFocus() => button?.setFocus();

        protected internal override void doSetValue(object value)
        {
            this.value = value;
            updateContents(value);
        }
    }
}
