// Stand-in for org.eclipse.swt.widgets.Label (static text, image or separator).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Label : Control
    {
        private string text = "";
        private Image image;

        public Label(Composite parent, int style) : base(parent, checkStyle(style)) { }

        private static int checkStyle(int style)
        {
            style |= SWT.NO_FOCUS;
            if ((style & SWT.SEPARATOR) != 0)
            {
                style = checkBits(style, SWT.VERTICAL, SWT.HORIZONTAL, 0, 0, 0, 0);
                return checkBits(style, SWT.SHADOW_OUT, SWT.SHADOW_IN, SWT.SHADOW_NONE, 0, 0, 0);
            }
            return checkBits(style, SWT.LEFT, SWT.CENTER, SWT.RIGHT, 0, 0, 0);
        }

        public virtual string getText() { checkWidget(); return (style & SWT.SEPARATOR) != 0 ? "" : text; }
        public virtual void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.SEPARATOR) == 0) { this.text = text; image = null; }
        }

        public virtual Image getImage() { checkWidget(); return image; }
        public virtual void setImage(Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            if ((style & SWT.SEPARATOR) == 0) this.image = image;
        }

        internal override Point preferredSize(int wHint, int hHint)
        {
            if ((style & SWT.SEPARATOR) != 0) return (style & SWT.HORIZONTAL) != 0 ? new Point(64, 2) : new Point(2, 64);
            if (image != null) { var b = image.getBounds(); return new Point(b.width, b.height); }
            return textSize(text, wHint);
        }

        internal override string getNameText() => getText();
    }
}
