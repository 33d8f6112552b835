// Stand-in for org.eclipse.jface.action.ToolBarManager (JFace): builds an SWT tool bar from its items
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public class ToolBarManager : ContributionManager, IToolBarManager
    {
        private readonly int itemStyle;
        private ToolBar toolBar;

        public ToolBarManager() : this(SWT.NONE) { }

        public ToolBarManager(int style) { itemStyle = style; }

        public virtual ToolBar createControl(Composite parent)
        {
            if (!toolBarExist() && parent != null)
            {
                toolBar = new ToolBar(parent, itemStyle);
                toolBar.setData(this);
                update(true);
            }
            return toolBar;
        }

        public virtual ToolBar getControl() => toolBar;

        private bool toolBarExist() => toolBar != null && !toolBar.isDisposed();

        public virtual void dispose()
        {
            if (toolBarExist()) toolBar.dispose();
            toolBar = null;
            foreach (IContributionItem item in getItems()) item.dispose();
        }

        /// <summary>Rebuilds the tool items from the visible contribution items.</summary>
        public override void update(bool force)
        {
            if (!toolBarExist() || (!force && !isDirty())) return;
            foreach (ToolItem ti in toolBar.getItems())
                if (!ti.isDisposed()) ti.dispose();
            bool lastWasSeparator = true;
            foreach (IContributionItem item in getItems())
            {
                if (!item.isVisible() || (item.isGroupMarker() && !item.isSeparator())) continue;
                if (item.isSeparator())
                {
                    if (lastWasSeparator) continue;
                    lastWasSeparator = true;
                }
                else lastWasSeparator = false;
                item.fill(toolBar, -1);
            }
            setDirty(false);
            toolBar.layout();
        }
    }
}
