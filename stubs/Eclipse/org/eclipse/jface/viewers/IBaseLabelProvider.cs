// Stand-in for org.eclipse.jface.viewers.IBaseLabelProvider (JFace): the listener and disposal part of label providers

namespace org.eclipse.jface.viewers
{
    public interface IBaseLabelProvider
    {
        void addListener(ILabelProviderListener listener);
        void dispose();
        bool isLabelProperty(object element, string property);
        void removeListener(ILabelProviderListener listener);
    }
}
