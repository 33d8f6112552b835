// Stand-in for org.eclipse.jface.dialogs.IconAndMessageDialog (JFace): a dialog showing an icon beside a message
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.dialogs
{
    public abstract class IconAndMessageDialog : Dialog
    {
        protected internal string message;
        protected internal Label messageLabel;
        protected internal Label imageLabel;

        protected IconAndMessageDialog(Shell parentShell) : base(parentShell) { }

        public abstract Image getImage();

        protected internal virtual Control createMessageArea(Composite composite)
        {
            Image image = getImage();
            if (image != null)
            {
                imageLabel = new Label(composite, SWT.NULL);
                image.setBackground(imageLabel.getBackground());
                imageLabel.setImage(image);
                imageLabel.setLayoutData(new GridData(GridData.HORIZONTAL_ALIGN_CENTER | GridData.VERTICAL_ALIGN_BEGINNING));
            }
            if (message != null)
            {
                messageLabel = new Label(composite, SWT.WRAP);
                messageLabel.setText(message);
                GridData data = new GridData(GridData.FILL_HORIZONTAL | GridData.VERTICAL_ALIGN_BEGINNING);
                data.widthHint = convertHorizontalDLUsToPixels(IDialogConstants.MINIMUM_MESSAGE_AREA_WIDTH);
                messageLabel.setLayoutData(data);
            }
            return composite;
        }

        protected internal override Control createContents(Composite parent)
        {
            initializeDialogUnits(parent);
            Composite composite = new Composite(parent, SWT.NONE);
            GridLayout layout = new GridLayout(2, false);
            layout.marginHeight = convertVerticalDLUsToPixels(IDialogConstants.VERTICAL_MARGIN) * 3 / 2;
            layout.marginWidth = convertHorizontalDLUsToPixels(IDialogConstants.HORIZONTAL_MARGIN) * 3 / 2;
            layout.verticalSpacing = convertVerticalDLUsToPixels(IDialogConstants.VERTICAL_SPACING);
            layout.horizontalSpacing = convertHorizontalDLUsToPixels(IDialogConstants.HORIZONTAL_SPACING) * 2;
            composite.setLayout(layout);
            composite.setLayoutData(new GridData(GridData.FILL_BOTH));
            createDialogAndButtonArea(composite);
            return composite;
        }

        protected internal virtual void createDialogAndButtonArea(Composite parent)
        {
            dialogArea = createDialogArea(parent);
            buttonBar = createButtonBar(parent);
            applyDialogFont(parent);
        }

        protected internal override Control createButtonBar(Composite parent)
        {
            Control bar = base.createButtonBar(parent);
            GridData data = new GridData(GridData.HORIZONTAL_ALIGN_END | GridData.VERTICAL_ALIGN_CENTER);
            data.horizontalSpan = 2;
            bar.setLayoutData(data);
            return bar;
        }

        protected internal virtual Image getErrorImage() => getSWTImage(SWT.ICON_ERROR);
        protected internal virtual Image getWarningImage() => getSWTImage(SWT.ICON_WARNING);
        protected internal virtual Image getInfoImage() => getSWTImage(SWT.ICON_INFORMATION);
        protected internal virtual Image getQuestionImage() => getSWTImage(SWT.ICON_QUESTION);

        private Image getSWTImage(int imageID)
        {
            Shell shell = getShell() ?? getParentShell();
            Display display = shell == null || shell.isDisposed() ? Display.getCurrent() : shell.getDisplay();
            return display?.getSystemImage(imageID);
        }
    }
}
