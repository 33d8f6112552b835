// Stand-in for org.eclipse.jface.dialogs.InputDialog (JFace): asks for one line of text, checked by an optional validator
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.dialogs
{
    public class InputDialog : Dialog
    {
        private readonly string title;
        private readonly string message;
        private string value = "";
        private readonly IInputValidator validator;
        private Button okButton;
        private Text text;
        private Text errorMessageText;
        private string errorMessage;

        public InputDialog(Shell parentShell, string dialogTitle, string dialogMessage, string initialValue, IInputValidator validator) : base(parentShell)
        {
            title = dialogTitle;
            message = dialogMessage;
            value = initialValue ?? "";
            this.validator = validator;
        }

        protected internal override void buttonPressed(int buttonId)
        {
            value = buttonId == IDialogConstants.OK_ID ? text.getText() : null;
            base.buttonPressed(buttonId);
        }

        protected internal override void configureShell(Shell shell)
        {
            base.configureShell(shell);
            if (title != null) shell.setText(title);
        }

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            okButton = createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
            createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
            text.setFocus();
            if (value != null)
            {
                text.setText(value);
                text.selectAll();
            }
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite composite = (Composite)base.createDialogArea(parent);
            if (message != null)
            {
                Label label = new Label(composite, SWT.WRAP);
                label.setText(message);
                GridData data = new GridData(GridData.GRAB_HORIZONTAL | GridData.GRAB_VERTICAL | GridData.HORIZONTAL_ALIGN_FILL | GridData.VERTICAL_ALIGN_CENTER);
                data.widthHint = convertHorizontalDLUsToPixels(IDialogConstants.MINIMUM_MESSAGE_AREA_WIDTH);
                label.setLayoutData(data);
            }
            text = new Text(composite, getInputTextStyle());
            text.setLayoutData(new GridData(GridData.GRAB_HORIZONTAL | GridData.HORIZONTAL_ALIGN_FILL));
            text.addModifyListener(new TextModified(this));
            errorMessageText = new Text(composite, SWT.READ_ONLY | SWT.WRAP);
            errorMessageText.setLayoutData(new GridData(GridData.GRAB_HORIZONTAL | GridData.HORIZONTAL_ALIGN_FILL));
            errorMessageText.setBackground(errorMessageText.getDisplay().getSystemColor(SWT.COLOR_WIDGET_BACKGROUND));
            setErrorMessage(errorMessage);
            applyDialogFont(composite);
            return composite;
        }

        private sealed class TextModified : java.lang.Object, ModifyListener
        {
            private readonly InputDialog owner;
            internal TextModified(InputDialog owner) { this.owner = owner; }
            public void modifyText(ModifyEvent e) => owner.validateInput();
        }

        protected internal virtual Button getOkButton() => okButton;

        protected internal virtual Text getText() => text;

        protected internal virtual IInputValidator getValidator() => validator;

        public virtual string getValue() => value;

        protected virtual void validateInput()
        {
            string error = validator?.isValid(text.getText());
            setErrorMessage(error);
        }

        public virtual void setErrorMessage(string errorMessage)
        {
            this.errorMessage = errorMessage;
            if (errorMessageText != null && !errorMessageText.isDisposed())
            {
                errorMessageText.setText(errorMessage ?? " ");
                bool hasError = errorMessage != null && errorMessage.Trim().Length > 0;
                errorMessageText.setEnabled(hasError);
                errorMessageText.setVisible(hasError);
                errorMessageText.getParent().update();
                if (okButton != null && !okButton.isDisposed()) okButton.setEnabled(errorMessage == null);
            }
        }

        protected internal virtual int getInputTextStyle() => SWT.SINGLE | SWT.BORDER;
    }
}
