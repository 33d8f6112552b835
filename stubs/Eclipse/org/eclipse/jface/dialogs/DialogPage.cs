// Stand-in for org.eclipse.jface.dialogs.DialogPage (JFace): the common part of dialog pages: control, title, description, image and messages
using org.eclipse.swt;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.dialogs
{
    public abstract class DialogPage : java.lang.Object, IDialogPage
    {
        private Control control;
        private string title, description;
        private ImageDescriptor imageDescriptor;
        private Image image;
        private FontMetrics fontMetrics;

        protected DialogPage(string title) { this.title = title; }

        public abstract void createControl(Composite parent);

        public virtual void dispose()
        {
            image?.dispose();
            image = null;
        }

        public virtual Control getControl() => control;

        protected internal virtual void setControl(Control newControl) { control = newControl; }

        public virtual string getDescription() => description;

        public virtual void setDescription(string description) { this.description = description; }

        public virtual string getErrorMessage() => null;

        public virtual Image getImage()
        {
            if (image == null && imageDescriptor != null) image = imageDescriptor.createImage();
            return image;
        }

        public virtual void setImageDescriptor(ImageDescriptor desc)
        {
            imageDescriptor = desc;
            image?.dispose();
            image = null;
        }

        public virtual string getMessage() => null;

        public virtual string getTitle() => title;

        public virtual void setTitle(string title) { this.title = title; }

        public virtual void performHelp() { }

        public virtual void setVisible(bool visible) => control?.setVisible(visible);

        public virtual Shell getShell() => control?.getShell();

        protected internal virtual void initializeDialogUnits(Control testControl)
        {
            GC gc = new GC(testControl);
            gc.setFont(JFaceResources.getDialogFont());
            fontMetrics = gc.getFontMetrics();
            gc.dispose();
        }

        protected internal virtual int convertWidthInCharsToPixels(int chars) =>
            fontMetrics == null ? 0 : fontMetrics.getAverageCharWidth() * chars;

        protected internal virtual int convertHorizontalDLUsToPixels(int dlus) =>
            fontMetrics == null ? 0 : (fontMetrics.getAverageCharWidth() * dlus + 2) / 4;

        protected internal virtual void setButtonLayoutData(Button button)
        {
            var data = new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.HORIZONTAL_ALIGN_FILL);
            int widthHint = convertHorizontalDLUsToPixels(IDialogConstants.BUTTON_WIDTH);
            data.widthHint = global::System.Math.Max(widthHint, button.computeSize(SWT.DEFAULT, SWT.DEFAULT, true).x);
            button.setLayoutData(data);
        }
    }
}
