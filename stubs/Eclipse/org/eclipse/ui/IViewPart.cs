// Stand-in for org.eclipse.ui.IViewPart (the Eclipse workbench): a view: a part made from its view site

namespace org.eclipse.ui
{
    public interface IViewPart : IWorkbenchPart
    {
        IViewSite getViewSite();
        void init(IViewSite site);
    }
}
