// Stand-in for org.eclipse.swt.widgets.Item (a non-control widget with text and image: menu, table, tree items ...).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public abstract class Item : Widget
    {
        internal string text = "";
        internal Image image;

        public Item(Widget parent, int style) : base(parent, style) { }

        public Item(Widget parent, int style, int index) : this(parent, style) { }

        public virtual string getText() { checkWidget(); return text; }

        public virtual void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.text = text;
        }

        public virtual Image getImage() { checkWidget(); return image; }

        public virtual void setImage(Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.image = image;
        }

        internal override string getNameText() => text;
    }
}
