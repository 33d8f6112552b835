// Stand-in for org.eclipse.ui.forms.widgets.Hyperlink (the Eclipse workbench): a text link that tells its listeners when clicked
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui.forms.events;

namespace org.eclipse.ui.forms.widgets
{
    public class Hyperlink : Canvas
    {
        private string text = "";
        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();

        public Hyperlink(Composite parent, int style) : base(parent, style)
        {
            setCursor(parent.getDisplay().getSystemCursor(SWT.CURSOR_HAND));
            addListener(SWT.MouseUp, new Activate(this));
        }

        private sealed class Activate : java.lang.Object, Listener
        {
            private readonly Hyperlink owner;
            internal Activate(Hyperlink owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                if (e.button == 1) owner.handleActivate(e.stateMask);
            }
        }

        private void handleActivate(int stateMask)
        {
            var e = new HyperlinkEvent(this, getHref(), getText(), stateMask);
            foreach (IHyperlinkListener l in listeners.getListeners()) l.linkActivated(e);
        }

        public virtual void addHyperlinkListener(IHyperlinkListener listener) => listeners.add(listener);

        public virtual object getHref() => getData("href");

        public virtual string getText() => text;

        public virtual void setText(string text)
        {
            this.text = text ?? "";
            redraw();
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            GC gc = new GC(this);
            Point extent = gc.textExtent(text, SWT.DRAW_DELIMITER);
            gc.dispose();
            return new Point(wHint == SWT.DEFAULT ? extent.x + 2 : wHint, hHint == SWT.DEFAULT ? extent.y + 2 : hHint);
        }
    }
}
