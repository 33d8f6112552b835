// Stand-in for org.eclipse.ui.forms.widgets.ExpandableComposite (the Eclipse workbench): a titled composite whose client can be expanded and collapsed
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.forms.events;

namespace org.eclipse.ui.forms.widgets
{
    public class ExpandableComposite : Canvas
    {
        public const int EXPANDED = 1 << 6;

        private readonly Button toggle;
        private Control client;
        private bool expanded;
        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();

        public ExpandableComposite(Composite parent, int style, int expansionStyle) : base(parent, style)
        {
            setLayout(new GridLayout(1, false));
            toggle = new Button(this, SWT.ARROW | SWT.RIGHT);
            toggle.addListener(SWT.Selection, new Toggle(this));
            expanded = (expansionStyle & EXPANDED) != 0;
        }

        private sealed class Toggle : java.lang.Object, Listener
        {
            private readonly ExpandableComposite owner;
            internal Toggle(ExpandableComposite owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.programmaticToggleState();
        }

        private void programmaticToggleState()
        {
            if (!getEnabled()) return;
            var e = new ExpansionEvent(this, !expanded);
            setExpanded(!expanded);
            foreach (IExpansionListener l in listeners.getListeners()) l.expansionStateChanged(e);
        }

        public virtual void setText(string title) => toggle.setText(title ?? "");

        public virtual void setClient(Control client)
        {
            this.client = client;
            client.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            setExpanded(expanded);
        }

        public virtual void setExpanded(bool expanded)
        {
            this.expanded = expanded;
            toggle.setAlignment(expanded ? SWT.DOWN : SWT.RIGHT);
            if (client != null) FormToolkit.setControlVisible(client, expanded);
            layout(true);
        }

        public override void setEnabled(bool enabled)
        {
            base.setEnabled(enabled);
            toggle.setEnabled(enabled);
        }

        public virtual void addExpansionListener(IExpansionListener listener) => listeners.add(listener);
    }
}
