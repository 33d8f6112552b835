// Stand-in for org.eclipse.ui.IPerspectiveDescriptor (the Eclipse workbench): a perspective: the layout of views a page opens with

namespace org.eclipse.ui
{
    public interface IPerspectiveDescriptor
    {
    }
}
