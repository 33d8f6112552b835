// Stand-in for org.eclipse.jface.util.IPropertyChangeListener (JFace): told of a changed property

namespace org.eclipse.jface.util
{
    public interface IPropertyChangeListener : java.util.EventListener
    {
        void propertyChange(PropertyChangeEvent @event);
    }
}
