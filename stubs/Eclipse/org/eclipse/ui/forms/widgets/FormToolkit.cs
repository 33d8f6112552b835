// Stand-in for org.eclipse.ui.forms.widgets.FormToolkit (the Eclipse workbench): makes form widgets with the form colours
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.forms.widgets
{
    public class FormToolkit : java.lang.Object
    {
        private readonly Display display;

        public FormToolkit(Display display) { this.display = display; }

        public virtual Form createForm(Composite parent)
        {
            var form = new Form(parent, SWT.NONE);
            form.setBackground(display.getSystemColor(SWT.COLOR_LIST_BACKGROUND));
            form.getBody().setBackground(form.getBackground());
            return form;
        }

        public virtual Hyperlink createHyperlink(Composite parent, string text, int style)
        {
            var link = new Hyperlink(parent, style);
            link.setText(text);
            link.setForeground(display.getSystemColor(SWT.COLOR_LINK_FOREGROUND));
            link.setBackground(parent.getBackground());
            return link;
        }

        public virtual Composite createComposite(Composite parent) => createComposite(parent, SWT.NONE);

        public virtual Composite createComposite(Composite parent, int style)
        {
            var composite = new Composite(parent, style);
            composite.setBackground(parent.getBackground());
            return composite;
        }

        public virtual Button createButton(Composite parent, string text, int style)
        {
            var button = new Button(parent, style | SWT.FLAT);
            if (text != null) button.setText(text);
            button.setBackground(parent.getBackground());
            return button;
        }

        public virtual Label createSeparator(Composite parent, int style)
        {
            var label = new Label(parent, SWT.SEPARATOR | style);
            label.setBackground(parent.getBackground());
            return label;
        }

        /// <summary>Forms of this stand-in draw no borders of their own; the children keep theirs.</summary>
        public virtual void paintBordersFor(Composite parent) { }

        public virtual void dispose() { }

        /// <summary>Scrolls the nearest scrolled composite holding the control so the control is in view (its caller
        /// calls this when a control gains the focus); with verticalOnly the horizontal position is kept.</summary>
        public static void setControlVisible(Control c, bool verticalOnly)
        {
            for (Composite p = c.getParent(); p != null; p = p.getParent())
            {
                if (!(p is org.eclipse.swt.custom.ScrolledComposite sc)) continue;
                int x = sc.getOrigin().x;
                sc.showControl(c);
                if (verticalOnly) sc.setOrigin(x, sc.getOrigin().y);
                return;
            }
        }
    }
}
