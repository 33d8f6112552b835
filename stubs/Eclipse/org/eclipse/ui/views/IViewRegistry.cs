// Stand-in for org.eclipse.ui.views.IViewRegistry (the Eclipse workbench): the views contributed to org.eclipse.ui.views

namespace org.eclipse.ui.views
{
    public interface IViewRegistry
    {
        IViewDescriptor find(string id);
        IViewDescriptor[] getViews();
    }
}
