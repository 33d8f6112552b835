// Stand-in for org.eclipse.jface.action.ToolBarContributionItem (JFace): a tool bar (with its manager) placed in a cool bar

namespace org.eclipse.jface.action
{
    public class ToolBarContributionItem : ContributionItem
    {
        private readonly IToolBarManager toolBarManager;

        public ToolBarContributionItem(IToolBarManager toolBarManager, string id) : base(id) { this.toolBarManager = toolBarManager; }

        public override void update() => toolBarManager.update(true);

        public override void dispose() => (toolBarManager as ToolBarManager)?.dispose();
    }
}
