// Stand-in for org.eclipse.jface.action.SubContributionItem (JFace): wraps another contribution item, adding its own visibility
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public class SubContributionItem : java.lang.Object, IContributionItem
    {
        private bool visible;
        private readonly IContributionItem innerItem;

        public SubContributionItem(IContributionItem item) { innerItem = item; }

        public virtual IContributionItem getInnerItem() => innerItem;

        public virtual void dispose() => innerItem.dispose();
        public virtual void fill(Menu parent, int index) { if (visible) innerItem.fill(parent, index); }
        public virtual void fill(ToolBar parent, int index) { if (visible) innerItem.fill(parent, index); }
        public virtual string getId() => innerItem.getId();
        public virtual bool isDirty() => innerItem.isDirty();
        public virtual bool isEnabled() => innerItem.isEnabled();
        public virtual bool isGroupMarker() => innerItem.isGroupMarker();
        public virtual bool isSeparator() => innerItem.isSeparator();
        public virtual bool isVisible() => visible && innerItem.isVisible();
        public virtual void setParent(IContributionManager parent) { }
        public virtual void setVisible(bool visible) { this.visible = visible; }
        public virtual void update() => innerItem.update();
    }
}
