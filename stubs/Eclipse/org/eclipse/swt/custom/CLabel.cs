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
        private Color[] gradientColors;
        private int[] gradientPercents;

        public CLabel(Composite parent, int style) : base(parent, style & ~(SWT.CENTER | SWT.RIGHT))
        {
            if ((style & (SWT.CENTER | SWT.RIGHT)) != 0) align = (style & SWT.CENTER) != 0 ? SWT.CENTER : SWT.RIGHT;
        }

        public virtual string getText() { checkWidget(); return text; }
        public virtual void setText(string text) { checkWidget(); this.text = text ?? ""; }
        public virtual Image getImage() { checkWidget(); return image; }
        public virtual void setImage(Image image) { checkWidget(); this.image = image; }
        public virtual int getAlignment() { checkWidget(); return align; }
        public virtual void setAlignment(int align)
        {
            checkWidget();
            if (align != SWT.LEFT && align != SWT.RIGHT && align != SWT.CENTER) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.align = align;
        }

        public virtual int getLeftMargin() { checkWidget(); return leftMargin; }
        public virtual void setLeftMargin(int m) { checkWidget(); if (m >= 0) leftMargin = m; }
        public virtual int getRightMargin() { checkWidget(); return rightMargin; }
        public virtual void setRightMargin(int m) { checkWidget(); if (m >= 0) rightMargin = m; }
        public virtual int getTopMargin() { checkWidget(); return topMargin; }
        public virtual void setTopMargin(int m) { checkWidget(); if (m >= 0) topMargin = m; }
        public virtual int getBottomMargin() { checkWidget(); return bottomMargin; }
        public virtual void setBottomMargin(int m) { checkWidget(); if (m >= 0) bottomMargin = m; }
        public virtual void setMargins(int left, int top, int right, int bottom)
        {
            setLeftMargin(left); setTopMargin(top); setRightMargin(right); setBottomMargin(bottom);
        }

        public virtual void setBackground(Color[] colors, int[] percents) => setBackground(colors, percents, false);

        public virtual void setBackground(Color[] colors, int[] percents, bool vertical)
        {
            checkWidget();
            if (colors != null && (percents == null || percents.Length != colors.Length - 1)) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            gradientColors = colors;
            gradientPercents = percents;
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
