// Stand-in for org.eclipse.swt.layout.FormData (a control's size and edge attachments in a FormLayout).
namespace org.eclipse.swt.layout
{
    public sealed class FormData : java.lang.Object
    {
        public int width = SWT.DEFAULT, height = SWT.DEFAULT;
        public FormAttachment left, right, top, bottom;

        public FormData() { }

        public FormData(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
