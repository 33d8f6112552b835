// Stand-in for org.eclipse.jface.viewers.ILabelProviderListener (JFace): told that labels changed

namespace org.eclipse.jface.viewers
{
    public interface ILabelProviderListener
    {
        void labelProviderChanged(LabelProviderChangedEvent @event);
    }
}
