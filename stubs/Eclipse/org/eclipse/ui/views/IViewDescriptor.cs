// Stand-in for org.eclipse.ui.views.IViewDescriptor (the Eclipse workbench): a view contributed in plugin.xml: id, label and the class that makes it

namespace org.eclipse.ui.views
{
    public interface IViewDescriptor
    {
        IViewPart createView();
        string getId();
    }
}
