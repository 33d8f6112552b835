// Stand-in for org.eclipse.jface.dialogs.Dialog (JFace): a modal window with a dialog area above a bar of buttons
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.jface.resource;
using org.eclipse.jface.window;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.dialogs
{
    public abstract class Dialog : Window
    {
        private readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        private FontMetrics fontMetrics;

        protected internal Control dialogArea;
        public Control buttonBar;

        /// <summary>IKVM's class-initialisation hook for subclasses; nothing to do here.</summary>
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        protected internal Dialog(Shell parentShell) : base(parentShell) { init(); }

        private void init()
        {
            setShellStyle(SWT.DIALOG_TRIM | SWT.APPLICATION_MODAL);
            setBlockOnOpen(true);
        }

        protected internal virtual void buttonPressed(int buttonId)
        {
            if (buttonId == IDialogConstants.OK_ID) okPressed();
            else if (buttonId == IDialogConstants.CANCEL_ID) cancelPressed();
        }

        protected internal virtual void okPressed()
        {
            setReturnCode(OK);
            close();
        }

        protected internal virtual void cancelPressed()
        {
            setReturnCode(CANCEL);
            close();
        }

        public override bool close()
        {
            bool closed = base.close();
            if (closed)
            {
                buttons.Clear();
                buttonBar = null;
                dialogArea = null;
            }
            return closed;
        }

        public override void create()
        {
            base.create();
            Button ok = getButton(IDialogConstants.OK_ID);
            if (ok != null) getShell().setDefaultButton(ok);
        }

        protected internal override Control createContents(Composite parent)
        {
            Composite composite = new Composite(parent, SWT.NONE);
            GridLayout layout = new GridLayout();
            layout.marginHeight = 0;
            layout.marginWidth = 0;
            layout.verticalSpacing = 0;
            composite.setLayout(layout);
            composite.setLayoutData(new GridData(GridData.FILL_BOTH));
            applyDialogFont(composite);
            initializeDialogUnits(composite);
            dialogArea = createDialogArea(composite);
            buttonBar = createButtonBar(composite);
            return composite;
        }

        protected internal virtual Control createDialogArea(Composite parent)
        {
            Composite composite = new Composite(parent, SWT.NONE);
            GridLayout layout = new GridLayout();
            layout.marginHeight = convertVerticalDLUsToPixels(IDialogConstants.VERTICAL_MARGIN);
            layout.marginWidth = convertHorizontalDLUsToPixels(IDialogConstants.HORIZONTAL_MARGIN);
            layout.verticalSpacing = convertVerticalDLUsToPixels(IDialogConstants.VERTICAL_SPACING);
            layout.horizontalSpacing = convertHorizontalDLUsToPixels(IDialogConstants.HORIZONTAL_SPACING);
            composite.setLayout(layout);
            composite.setLayoutData(new GridData(GridData.FILL_BOTH));
            applyDialogFont(composite);
            return composite;
        }

        protected internal virtual Control createButtonBar(Composite parent)
        {
            Composite composite = new Composite(parent, SWT.NONE);
            GridLayout layout = new GridLayout();
            layout.numColumns = 0;
            layout.makeColumnsEqualWidth = true;
            layout.marginWidth = convertHorizontalDLUsToPixels(IDialogConstants.HORIZONTAL_MARGIN);
            layout.marginHeight = convertVerticalDLUsToPixels(IDialogConstants.VERTICAL_MARGIN);
            layout.horizontalSpacing = convertHorizontalDLUsToPixels(IDialogConstants.HORIZONTAL_SPACING);
            layout.verticalSpacing = convertVerticalDLUsToPixels(IDialogConstants.VERTICAL_SPACING);
            composite.setLayout(layout);
            composite.setLayoutData(new GridData(GridData.HORIZONTAL_ALIGN_END | GridData.VERTICAL_ALIGN_CENTER));
            composite.setFont(parent.getFont());
            createButtonsForButtonBar(composite);
            return composite;
        }

        protected internal virtual void createButtonsForButtonBar(Composite parent)
        {
            createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
            createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
        }

        /// <summary>Adds a push button to the bar (one more column) that calls buttonPressed with its id.</summary>
        protected internal virtual Button createButton(Composite parent, int id, string label, bool defaultButton)
        {
            ((GridLayout)parent.getLayout()).numColumns++;
            Button button = new Button(parent, SWT.PUSH);
            button.setText(label);
            button.setFont(JFaceResources.getDialogFont());
            button.setData(java.lang.Integer.valueOf(id));
            button.addSelectionListener(new ButtonListener(this));
            if (defaultButton)
            {
                Shell shell = parent.getShell();
                if (shell != null) shell.setDefaultButton(button);
            }
            buttons[id] = button;
            setButtonLayoutData(button);
            return button;
        }

        private sealed class ButtonListener : SelectionAdapter
        {
            private readonly Dialog owner;
            internal ButtonListener(Dialog owner) { this.owner = owner; }
            public override void widgetSelected(SelectionEvent @event) =>
                owner.buttonPressed(((java.lang.Integer)@event.widget.getData()).intValue());
        }

        protected internal virtual void setButtonLayoutData(Button button)
        {
            GridData data = new GridData(GridData.HORIZONTAL_ALIGN_FILL);
            int widthHint = convertHorizontalDLUsToPixels(IDialogConstants.BUTTON_WIDTH);
            Point minSize = button.computeSize(SWT.DEFAULT, SWT.DEFAULT, true);
            data.widthHint = global::System.Math.Max(widthHint, minSize.x);
            button.setLayoutData(data);
        }

        protected internal virtual Button getButton(int id) => buttons.TryGetValue(id, out Button b) ? b : null;

        protected internal virtual bool isResizable() => false;

            protected override int getShellStyle() => isResizable() ? base.getShellStyle() | SWT.RESIZE | SWT.MAX : base.getShellStyle();

                protected internal virtual void initializeDialogUnits(Control control)
        {
            GC gc = new GC(control);
            gc.setFont(JFaceResources.getDialogFont());
            fontMetrics = gc.getFontMetrics();
            gc.dispose();
        }

        private FontMetrics metrics()
        {
            if (fontMetrics == null)
            {
                Shell shell = getShell() ?? getParentShell();
                if (shell == null) return null;
                initializeDialogUnits(shell);
            }
            return fontMetrics;
        }

        protected internal virtual int convertHorizontalDLUsToPixels(int dlus)
        {
            FontMetrics fm = metrics();
            return fm == null ? 0 : (fm.getAverageCharWidth() * dlus + 2) / 4;
        }

        protected internal virtual int convertVerticalDLUsToPixels(int dlus)
        {
            FontMetrics fm = metrics();
            return fm == null ? 0 : (fm.getHeight() * dlus + 4) / 8;
        }

        protected internal virtual int convertWidthInCharsToPixels(int chars)
        {
            FontMetrics fm = metrics();
            return fm == null ? 0 : fm.getAverageCharWidth() * chars;
        }

        protected internal virtual int convertHeightInCharsToPixels(int chars)
        {
            FontMetrics fm = metrics();
            return fm == null ? 0 : fm.getHeight() * chars;
        }

        /// <summary>Gives the control and its children the dialog font.</summary>
        public static void applyDialogFont(Control control)
        {
            if (control == null || control.isDisposed()) return;
            Font font = JFaceResources.getDialogFont();
            control.setFont(font);
            if (control is Composite composite)
                foreach (Control child in composite.getChildren()) applyDialogFont(child);
        }
    }
}
