// Stand-in for org.eclipse.ui.dialogs.SelectionStatusDialog (the Eclipse workbench): a selection dialog that shows the status of the current choice and computes its result on OK
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.dialogs
{
    public abstract class SelectionStatusDialog : SelectionDialog
    {
        private IStatus lastStatus;

        protected SelectionStatusDialog(Shell parent) : base(parent) { }

        /// <summary>Keeps the status; OK is enabled unless it is an error.</summary>
        protected internal virtual void updateStatus(IStatus status)
        {
            lastStatus = status;
            Button ok = getOkButton();
            if (ok != null && !ok.isDisposed()) ok.setEnabled(status == null || !status.matches(IStatus.ERROR));
        }

        protected internal abstract void computeResult();

        protected internal override void okPressed()
        {
            computeResult();
            base.okPressed();
        }
    }
}
