// Stand-in for org.eclipse.ui.IViewActionDelegate (the Eclipse workbench): an action delegate contributed to a view

namespace org.eclipse.ui
{
    public interface IViewActionDelegate : IActionDelegate
    {
        void init(IViewPart view);
    }
}
