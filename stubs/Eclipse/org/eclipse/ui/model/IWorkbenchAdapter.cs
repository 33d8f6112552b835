// Stand-in for org.eclipse.ui.model.IWorkbenchAdapter (the Eclipse workbench): how the workbench shows an element: label, image, parent and children
using org.eclipse.jface.resource;

namespace org.eclipse.ui.model
{
    public interface IWorkbenchAdapter
    {
        object[] getChildren(object o);
        ImageDescriptor getImageDescriptor(object @object);
        string getLabel(object o);
        object getParent(object o);
    }
}
