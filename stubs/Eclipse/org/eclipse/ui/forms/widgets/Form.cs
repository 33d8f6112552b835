// Stand-in for org.eclipse.ui.forms.widgets.Form (the Eclipse workbench): a form: a titled composite whose body holds the content
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.forms.widgets
{
    public class Form : Composite
    {
        private readonly Composite body;

        public Form(Composite parent, int style) : base(parent, style)
        {
            setLayout(new FillLayout());
            body = new Composite(this, SWT.NONE);
        }

        public virtual Composite getBody() => body;
    }
}
