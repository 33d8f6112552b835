// Stand-in for org.eclipse.swt.widgets.Dialog (base of SWT's modal dialogs: parent shell, style, title).
namespace org.eclipse.swt.widgets
{
    public abstract class Dialog : java.lang.Object
    {
        internal int style;
        internal Shell parent;
        internal string title;

        public Dialog(Shell parent) : this(parent, SWT.PRIMARY_MODAL) { }

        public Dialog(Shell parent, int style)
        {
            checkParent(parent);
            this.parent = parent;
            this.style = style;
            title = "";
            checkSubclass();
        }

        protected internal virtual void checkSubclass() { }

        internal static void checkParent(Shell parent)
        {
            if (parent == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            parent.checkWidget();
        }

        public virtual Shell getParent() => parent;

        public virtual void setText(string @string)
        {
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            title = @string;
        }
    }
}
