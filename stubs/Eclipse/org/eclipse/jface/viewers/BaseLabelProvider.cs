// Stand-in for org.eclipse.jface.viewers.BaseLabelProvider (JFace): the listener list of label providers

namespace org.eclipse.jface.viewers
{
    public class BaseLabelProvider : java.lang.Object, IBaseLabelProvider
    {
        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();

        public virtual void addListener(ILabelProviderListener listener) => listeners.add(listener);

        public virtual void dispose() => listeners.clear();

        public virtual bool isLabelProperty(object element, string property) => true;

        public virtual void removeListener(ILabelProviderListener listener) => listeners.remove(listener);

        protected internal virtual void fireLabelProviderChanged(LabelProviderChangedEvent @event)
        {
            foreach (ILabelProviderListener l in listeners.getListeners()) l.labelProviderChanged(@event);
        }
    }
}
