// Stand-in for org.eclipse.jface.dialogs.MessageDialog (JFace): a message with an icon and a row of buttons; the return code is the index of the button pressed
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.dialogs
{
    public class MessageDialog : IconAndMessageDialog
    {
        public const int ERROR = 1;
        public const int INFORMATION = 2;
        public const int QUESTION = 3;
        public const int WARNING = 4;
        public const int CONFIRM = 5;
        public const int QUESTION_WITH_CANCEL = 6;

        private string[] buttonLabels;
            private readonly int defaultButtonIndex;
        private readonly string title;
        private readonly Image titleImage;
        private Image image;
        private Control customArea;

        public MessageDialog(Shell parentShell, string dialogTitle, Image dialogTitleImage, string dialogMessage, int dialogImageType,
            string[] dialogButtonLabels, int defaultIndex) : base(parentShell)
        {
            title = dialogTitle;
            titleImage = dialogTitleImage;
            message = dialogMessage;
            switch (dialogImageType)
            {
                case ERROR: image = getErrorImage(); break;
                case INFORMATION: image = getInfoImage(); break;
                case QUESTION:
                case QUESTION_WITH_CANCEL:
                case CONFIRM: image = getQuestionImage(); break;
                case WARNING: image = getWarningImage(); break;
            }
            buttonLabels = dialogButtonLabels;
            defaultButtonIndex = defaultIndex;
        }

        protected internal override void buttonPressed(int buttonId)
        {
            setReturnCode(buttonId);
            close();
        }

        protected internal override void configureShell(Shell shell)
        {
            base.configureShell(shell);
            if (title != null) shell.setText(title);
            if (titleImage != null) shell.setImage(titleImage);
        }

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            for (int i = 0; i < buttonLabels.Length; i++)
                createButton(parent, i, buttonLabels[i], defaultButtonIndex == i);
        }

        protected internal virtual Control createCustomArea(Composite parent) => null;

        protected internal override Control createDialogArea(Composite parent)
        {
            createMessageArea(parent);
            Composite composite = new Composite(parent, SWT.NONE);
            GridLayout layout = new GridLayout();
            layout.marginHeight = 0;
            layout.marginWidth = 0;
            composite.setLayout(layout);
            GridData data = new GridData(GridData.FILL_BOTH);
            data.horizontalSpan = 2;
            composite.setLayoutData(data);
            customArea = createCustomArea(composite);
            if (customArea == null) customArea = new Label(composite, SWT.NULL);
            return composite;
        }

            /// <summary>Closing the window without a button answers SWT.DEFAULT (-1).</summary>
        protected internal override void handleShellCloseEvent()
        {
            base.handleShellCloseEvent();
            setReturnCode(SWT.DEFAULT);
        }

        public override Image getImage() => image;

        protected internal virtual string[] getButtonLabels() => buttonLabels;

        protected internal virtual void setButtonLabels(string[] buttonLabels) { this.buttonLabels = buttonLabels; }

        public static bool open(int kind, Shell parent, string title, string message, int style)
        {
            var dialog = new MessageDialog(parent, title, null, message, kind, getButtonLabels(kind), 0);
            dialog.setShellStyle(dialog.getShellStyle() | (style & SWT.SHEET));
            return dialog.open() == 0;
        }
        public static void openInformation(Shell parent, string title, string message) => open(INFORMATION, parent, title, message, SWT.NONE);

        internal static string[] getButtonLabels(int kind)
        {
            switch (kind)
            {
                case ERROR:
                case INFORMATION:
                case WARNING: return new[] { IDialogConstants.OK_LABEL };
                case CONFIRM: return new[] { IDialogConstants.OK_LABEL, IDialogConstants.CANCEL_LABEL };
                case QUESTION: return new[] { IDialogConstants.YES_LABEL, IDialogConstants.NO_LABEL };
                case QUESTION_WITH_CANCEL: return new[] { IDialogConstants.YES_LABEL, IDialogConstants.NO_LABEL, IDialogConstants.CANCEL_LABEL };
                default: throw new java.lang.IllegalArgumentException("Illegal value for kind in MessageDialog.open()");
            }
        }
    }
}
