// Stand-in for org.eclipse.jface.action.AbstractAction (JFace): the property-change listener list of actions
using org.eclipse.jface.util;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public abstract class AbstractAction : java.lang.Object, IAction
    {
        private readonly org.eclipse.core.runtime.ListenerList listeners = new org.eclipse.core.runtime.ListenerList();

        public virtual void addPropertyChangeListener(IPropertyChangeListener listener) => listeners.add(listener);

        public virtual void removePropertyChangeListener(IPropertyChangeListener listener) => listeners.remove(listener);

        protected internal virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
        {
            if (listeners.isEmpty()) return;
            firePropertyChange(new PropertyChangeEvent(this, propertyName, oldValue, newValue));
        }

        protected internal virtual void firePropertyChange(PropertyChangeEvent @event)
        {
            foreach (IPropertyChangeListener l in listeners.getListeners()) l.propertyChange(@event);
        }

        public abstract int getAccelerator();
        public abstract void setAccelerator(int keycode);
        public abstract string getActionDefinitionId();
        public abstract void setActionDefinitionId(string id);
        public abstract string getDescription();
        public abstract void setDescription(string text);
        public abstract org.eclipse.jface.resource.ImageDescriptor getDisabledImageDescriptor();
        public abstract void setDisabledImageDescriptor(org.eclipse.jface.resource.ImageDescriptor image);
        public abstract HelpListener getHelpListener();
        public abstract void setHelpListener(HelpListener listener);
        public abstract org.eclipse.jface.resource.ImageDescriptor getHoverImageDescriptor();
        public abstract void setHoverImageDescriptor(org.eclipse.jface.resource.ImageDescriptor image);
        public abstract string getId();
        public abstract void setId(string id);
        public abstract org.eclipse.jface.resource.ImageDescriptor getImageDescriptor();
        public abstract void setImageDescriptor(org.eclipse.jface.resource.ImageDescriptor image);
        public abstract IMenuCreator getMenuCreator();
        public abstract void setMenuCreator(IMenuCreator creator);
        public abstract int getStyle();
        public abstract string getText();
        public abstract void setText(string text);
        public abstract string getToolTipText();
        public abstract void setToolTipText(string text);
        public abstract bool isChecked();
        public abstract void setChecked(bool @checked);
        public abstract bool isEnabled();
        public abstract void setEnabled(bool enabled);
        public abstract bool isHandled();
        public abstract void run();
        public abstract void runWithEvent(Event @event);
    }
}
