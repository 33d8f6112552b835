// Stand-in for org.eclipse.swt.widgets.Button (push, check, radio, toggle or arrow button).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Button : Control
    {
        private string text = "";
        private Image image;
        private bool selection, grayed;

        public Button(Composite parent, int style)
            : base(parent, checkBits(style, SWT.PUSH, SWT.ARROW, SWT.CHECK, SWT.RADIO, SWT.TOGGLE, 0)) { }

        public virtual string getText() { checkWidget(); return text; }
        public virtual void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if ((style & SWT.ARROW) == 0) this.text = text;
        }

        public virtual void setImage(Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            if ((style & SWT.ARROW) == 0) this.image = image;
        }

        public virtual bool getSelection()
        {
            checkWidget();
            return (style & (SWT.CHECK | SWT.RADIO | SWT.TOGGLE)) != 0 && selection;
        }

        public virtual void setSelection(bool selected)
        {
            checkWidget();
            if ((style & (SWT.CHECK | SWT.RADIO | SWT.TOGGLE)) != 0) selection = selected;
        }

        public virtual void setGrayed(bool grayed) { checkWidget(); if ((style & SWT.CHECK) != 0) this.grayed = grayed; }

        public virtual void setAlignment(int alignment)
        {
            checkWidget();
            int mask = (style & SWT.ARROW) != 0 ? SWT.UP | SWT.DOWN | SWT.LEFT | SWT.RIGHT : SWT.LEFT | SWT.CENTER | SWT.RIGHT;
            if ((alignment & mask) == 0) return;
            style = (style & ~mask) | (alignment & mask);
        }

        internal override Point preferredSize(int wHint, int hHint)
        {
            if ((style & SWT.ARROW) != 0) return new Point(17, 17);
            var t = textSize(text, wHint);
            int w = t.x + (image != null ? image.getBounds().width + 4 : 0), h = System.Math.Max(t.y, image != null ? image.getBounds().height : 0);
            if ((style & (SWT.CHECK | SWT.RADIO)) != 0) return new Point(w + 17, System.Math.Max(h, 13) + 2);
            return new Point(System.Math.Max(w + 12, 23), h + 10);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override string getNameText() => text;
    }
}
