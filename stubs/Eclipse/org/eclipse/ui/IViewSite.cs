// Stand-in for org.eclipse.ui.IViewSite (the Eclipse workbench): the site of a view, with its own action bars

namespace org.eclipse.ui
{
    public interface IViewSite : IWorkbenchPartSite
    {
        IActionBars getActionBars();
        string getSecondaryId();
    }
}
