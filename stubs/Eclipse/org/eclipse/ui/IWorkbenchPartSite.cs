// Stand-in for org.eclipse.ui.IWorkbenchPartSite (the Eclipse workbench): the site of a part: its id and plug-in

namespace org.eclipse.ui
{
    public interface IWorkbenchPartSite : IWorkbenchSite
    {
        string getId();
    }
}
