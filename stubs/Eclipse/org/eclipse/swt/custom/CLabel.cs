// Stand-in for org.eclipse.swt.custom.CLabel (label with text, image, alignment, margins and gradient background).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class CLabel : Canvas
    {
        private string text;
        private Image image;
        private int align = SWT.LEFT, leftMargin = 3, topMargin = 3, rightMargin = 3, bottomMargin = 3;

        public CLabel(Composite parent, int style) : base(parent, style & ~(SWT.CENTER | SWT.RIGHT))
        {
            if ((style & (SWT.CENTER | SWT.RIGHT)) != 0) align = (style & SWT.CENTER) != 0 ? SWT.CENTER : SWT.RIGHT;
        }

        public virtual void setText(string text) { checkWidget(); this.text = text ?? ""; }
        public virtual void setImage(Image image) { checkWidget(); this.image = image; }
        public virtual void setAlignment(int align)
        {
            checkWidget();
            if (align != SWT.LEFT && align != SWT.RIGHT && align != SWT.CENTER) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.align = align;
        }


        internal override Point preferredSize(int wHint, int hHint)
        {
            var t = text != null && text.Length > 0 ? textSize(text, wHint) : new Point(0, 0);
            var i = image != null ? image.getBounds() : new Rectangle(0, 0, 0, 0);
            int w = t.x + i.width + (t.x > 0 && i.width > 0 ? 5 : 0), h = System.Math.Max(t.y, i.height);
            return new Point(w + leftMargin + rightMargin, h + topMargin + bottomMargin);
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            var p = preferredSize(wHint, hHint);
            int b = getBorderWidth() * 2;
            return new Point((wHint != SWT.DEFAULT ? wHint : p.x) + b, (hHint != SWT.DEFAULT ? hHint : p.y) + b);
        }

    }
}
