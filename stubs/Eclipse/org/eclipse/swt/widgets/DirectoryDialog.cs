// Stand-in for org.eclipse.swt.widgets.DirectoryDialog (folder chooser; with no desktop to ask, open() answers as a
// cancelled dialog).
namespace org.eclipse.swt.widgets
{
    public class DirectoryDialog : Dialog
    {
        private string message = "";

        public DirectoryDialog(Shell parent) : this(parent, SWT.APPLICATION_MODAL) { }
        public DirectoryDialog(Shell parent, int style) : base(parent, style) { }

        public virtual void setMessage(string @string)
        {
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            message = @string;
        }

        public virtual string open() => null;
    }
}
