// Stand-in for org.eclipse.jface.viewers.ContentViewer (JFace): a viewer that asks a content provider for its model and a label provider for its labels
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.viewers
{
    public abstract class ContentViewer : Viewer
    {
        private IContentProvider contentProvider;
        private object input;
        private IBaseLabelProvider labelProvider;
        private readonly ILabelProviderListener labelProviderListener;

        protected ContentViewer() { labelProviderListener = new LabelListener(this); }

        private sealed class LabelListener : java.lang.Object, ILabelProviderListener
        {
            private readonly ContentViewer owner;
            internal LabelListener(ContentViewer owner) { this.owner = owner; }
            public void labelProviderChanged(LabelProviderChangedEvent e) => owner.handleLabelProviderChanged(e);
        }

        private sealed class DisposeListener : java.lang.Object, Listener
        {
            private readonly ContentViewer owner;
            internal DisposeListener(ContentViewer owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.handleDispose(new org.eclipse.swt.events.DisposeEvent(e));
        }

        public virtual IContentProvider getContentProvider() => contentProvider;

        public override object getInput() => input;

        public virtual IBaseLabelProvider getLabelProvider()
        {
            if (labelProvider == null) labelProvider = new LabelProvider();
            return labelProvider;
        }

        protected internal virtual void handleDispose(org.eclipse.swt.events.DisposeEvent @event)
        {
            if (contentProvider != null)
            {
                try { contentProvider.inputChanged(this, getInput(), null); }
                finally { contentProvider.dispose(); }
                contentProvider = null;
            }
            if (labelProvider != null)
            {
                labelProvider.removeListener(labelProviderListener);
                labelProvider.dispose();
                labelProvider = null;
            }
            input = null;
        }

        protected internal virtual void handleLabelProviderChanged(LabelProviderChangedEvent @event) => labelProviderChanged();

        protected internal virtual void hookControl(Control control) => control.addListener(SWT.Dispose, new DisposeListener(this));

        protected internal virtual void labelProviderChanged() => refresh();

        public virtual void setContentProvider(IContentProvider contentProvider)
        {
            IContentProvider old = this.contentProvider;
            this.contentProvider = contentProvider;
            if (old != null)
            {
                object current = getInput();
                old.inputChanged(this, current, null);
                old.dispose();
                contentProvider.inputChanged(this, null, current);
                refresh();
            }
        }

        public override void setInput(object input)
        {
            if (contentProvider == null) throw new java.lang.IllegalStateException("ContentViewer must have a content provider when input is set.");
            object oldInput = getInput();
            contentProvider.inputChanged(this, oldInput, input);
            this.input = input;
            inputChanged(this.input, oldInput);
        }

        public virtual void setLabelProvider(IBaseLabelProvider labelProvider)
        {
            IBaseLabelProvider old = this.labelProvider;
            if (labelProvider == old) return;
            old?.removeListener(labelProviderListener);
            this.labelProvider = labelProvider;
            labelProvider?.addListener(labelProviderListener);
            refresh();
            old?.dispose();
        }
    }
}
