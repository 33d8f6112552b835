// Stand-in for org.eclipse.jface.action.ContributionItem (JFace): an IContributionItem that by default fills nothing
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public abstract class ContributionItem : java.lang.Object, IContributionItem
    {
        private string id;
        private bool visible = true;
        private IContributionManager parent;

        protected ContributionItem() { }

        protected ContributionItem(string id) { this.id = id; }

        public virtual void dispose() { }
        public virtual void fill(Menu menu, int index) { }
        public virtual void fill(ToolBar parent, int index) { }
        public virtual string getId() => id;
        public virtual bool isDirty() => isDynamic();
        public virtual bool isDynamic() => false;
        public virtual bool isEnabled() => true;
        public virtual bool isGroupMarker() => false;
        public virtual bool isSeparator() => false;
        public virtual bool isVisible() => visible;
        public virtual void setParent(IContributionManager parent) { this.parent = parent; }

        public virtual void setVisible(bool visible)
        {
            if (this.visible == visible) return;
            this.visible = visible;
            parent?.markDirty();
        }

        public virtual void update() { }
        public virtual void update(string id) { }

        public override string toString() => getClass().getName() + "(id=" + getId() + ")";
    }
}
