// Stand-in for org.eclipse.jface.viewers.CellEditor (JFace): edits one value in a control a subclass makes; checks it with a validator and tells listeners when it is applied or cancelled
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public abstract class CellEditor : java.lang.Object
    {
        /// <summary>Where and how big the editor's control wants to be in its cell.</summary>
        public class LayoutData : java.lang.Object
        {
            public int verticalAlignment = SWT.CENTER;
        }

        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();
        private bool valid;
        private ICellEditorValidator validator;
        private string errorMessage;
        private bool dirty;
        private Control control;
        private int style = SWT.NONE;

        protected CellEditor() { }

        protected CellEditor(Composite parent) : this(parent, SWT.NONE) { }

        protected CellEditor(Composite parent, int style)
        {
            this.style = style;
            create(parent);
        }

        public virtual void create(Composite parent)
        {
            control = createControl(parent);
            if (control != null) control.setVisible(false);
        }

        protected internal abstract Control createControl(Composite parent);

        protected internal abstract object doGetValue();

        protected internal abstract void doSetFocus();

        protected internal abstract void doSetValue(object value);

        public virtual void activate() { }

        public virtual void deactivate()
        {
            if (control != null && !control.isDisposed()) control.setVisible(false);
        }

        public virtual void dispose()
        {
            if (control != null && !control.isDisposed()) control.dispose();
            control = null;
        }

        protected internal virtual void focusLost()
        {
            if (isActivated()) fireApplyEditorValue();
            deactivate();
        }

        /// <summary>Escape cancels, Enter applies.</summary>
        protected internal virtual void keyReleaseOccured(KeyEvent keyEvent)
        {
            if (keyEvent.character == '\u001b') fireCancelEditor();
            else if (keyEvent.character == '\r') { fireApplyEditorValue(); deactivate(); }
        }

        public virtual Control getControl() => control;

        public virtual int getStyle() => style;

        public virtual bool isActivated() => control != null && !control.isDisposed() && control.isVisible();

        public virtual object getValue() => valid ? doGetValue() : null;

        public void setValue(object value)
        {
            valid = isCorrect(value);
            dirty = false;
            doSetValue(value);
        }

        public virtual string getErrorMessage() => errorMessage;

        protected internal virtual void setErrorMessage(string message) { errorMessage = message; }

        public virtual void setValidator(ICellEditorValidator validator) { this.validator = validator; }

        protected internal virtual bool isCorrect(object value)
        {
            errorMessage = validator?.isValid(value);
            return errorMessage == null || errorMessage.Length == 0;
        }

        public virtual bool isValueValid() => valid;

        protected internal virtual void setValueValid(bool valid) { this.valid = valid; }

        public virtual bool isDirty() => dirty;

        public virtual void markDirty() { dirty = true; }

        protected internal virtual void valueChanged(bool oldValidState, bool newValidState)
        {
            valid = newValidState;
            dirty = true;
            fireEditorValueChanged(oldValidState, newValidState);
        }

        public virtual LayoutData getLayoutData() => new LayoutData();

        public virtual void addListener(ICellEditorListener listener) => listeners.add(listener);

        protected internal virtual void fireApplyEditorValue()
        {
            foreach (ICellEditorListener l in listeners.getListeners()) l.applyEditorValue();
        }

        protected internal virtual void fireCancelEditor()
        {
            foreach (ICellEditorListener l in listeners.getListeners()) l.cancelEditor();
        }

        protected internal virtual void fireEditorValueChanged(bool oldValidState, bool newValidState)
        {
            foreach (ICellEditorListener l in listeners.getListeners()) l.editorValueChanged(oldValidState, newValidState);
        }
    }
}
