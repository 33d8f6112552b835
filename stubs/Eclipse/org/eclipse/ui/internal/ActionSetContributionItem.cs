// Stand-in for org.eclipse.ui.internal.ActionSetContributionItem (the Eclipse workbench): a contribution to a window's menus that came from an action set
using org.eclipse.jface.action;

namespace org.eclipse.ui.@internal
{
    public class ActionSetContributionItem : SubContributionItem
    {
        private readonly string actionSetId;

        public ActionSetContributionItem(IContributionItem item, string actionSetId) : base(item) { this.actionSetId = actionSetId; }
    }
}
