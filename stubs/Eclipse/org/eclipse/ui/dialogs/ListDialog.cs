// Stand-in for org.eclipse.ui.dialogs.ListDialog (the Eclipse workbench): a dialog picking from a table of elements a content provider gives
using org.eclipse.swt;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.dialogs
{
    public class ListDialog : SelectionDialog
    {
        private IStructuredContentProvider contentProvider;
        private ILabelProvider labelProvider;
        private object input;
        private TableViewer tableViewer;
        private bool addCancelButton = true;
        private int widthInChars = 55;
        private int heightInChars = 15;

        public ListDialog(Shell parent) : base(parent) { }

        public virtual void setInput(object input) { this.input = input; }

        public virtual void setContentProvider(IStructuredContentProvider sp) { contentProvider = sp; }

        public virtual void setLabelProvider(ILabelProvider lp) { labelProvider = lp; }

        public virtual void setAddCancelButton(bool addCancelButton) { this.addCancelButton = addCancelButton; }

        public virtual TableViewer getTableViewer() => tableViewer;

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            if (!addCancelButton) createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
            else base.createButtonsForButtonBar(parent);
        }

        protected internal override Control createDialogArea(Composite container)
        {
            var parent = (Composite)base.createDialogArea(container);
            createMessageArea(parent);
            tableViewer = new TableViewer(parent, SWT.SINGLE | SWT.H_SCROLL | SWT.V_SCROLL | SWT.BORDER);
            tableViewer.setContentProvider(contentProvider);
            tableViewer.setLabelProvider(labelProvider);
            tableViewer.setInput(input);
            java.util.List initial = getInitialElementSelections();
            if (initial != null && !initial.isEmpty()) tableViewer.setSelection(new StructuredSelection(initial));
            var gd = new GridData(GridData.FILL_BOTH);
            gd.heightHint = convertHeightInCharsToPixels(heightInChars);
            gd.widthHint = convertWidthInCharsToPixels(widthInChars);
            tableViewer.getTable().setLayoutData(gd);
            return parent;
        }

        protected internal override void okPressed()
        {
            setResult(((IStructuredSelection)tableViewer.getSelection()).toList());
            base.okPressed();
        }
    }
}
