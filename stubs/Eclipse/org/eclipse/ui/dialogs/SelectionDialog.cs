// Stand-in for org.eclipse.ui.dialogs.SelectionDialog (the Eclipse workbench): a dialog that lets the user pick elements: title, message, initial selection and result
using org.eclipse.swt;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.dialogs
{
    public abstract class SelectionDialog : org.eclipse.jface.dialogs.Dialog
    {
        private object[] result;
        private java.util.List initialSelections = new java.util.ArrayList();
        private string title;
        private string message = "";

        protected SelectionDialog(Shell parentShell) : base(parentShell) { }

        protected internal override void configureShell(Shell shell)
        {
            base.configureShell(shell);
            if (title != null) shell.setText(title);
        }

        protected internal virtual Label createMessageArea(Composite composite)
        {
            var label = new Label(composite, SWT.NONE);
            if (message != null) label.setText(message);
            label.setFont(composite.getFont());
            return label;
        }

        protected internal virtual java.util.List getInitialElementSelections() => initialSelections;

        protected internal virtual string getMessage() => message;

        public virtual void setMessage(string message) { this.message = message; }

        public virtual void setTitle(string title) { this.title = title; }

        protected internal virtual Button getOkButton() => getButton(IDialogConstants.OK_ID);

        protected internal virtual void setResult(java.util.List newResult) => result = newResult?.toArray();
    }
}
