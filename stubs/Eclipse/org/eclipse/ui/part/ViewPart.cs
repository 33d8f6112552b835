// Stand-in for org.eclipse.ui.part.ViewPart (the Eclipse workbench): a view part: a workbench part made from a view site

namespace org.eclipse.ui.part
{
    public abstract class ViewPart : WorkbenchPart, IViewPart
    {
        protected ViewPart() { }

        public virtual IViewSite getViewSite() => (IViewSite)getSite();

        public virtual void init(IViewSite site) => setSite(site);
    }
}
