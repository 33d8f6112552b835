// Stand-in for org.eclipse.jface.action.AbstractGroupMarker (JFace): a named place in a menu that later items are added to

namespace org.eclipse.jface.action
{
    public abstract class AbstractGroupMarker : ContributionItem
    {
        protected AbstractGroupMarker() { }

        protected AbstractGroupMarker(string groupName) : base(groupName) { }

        public override bool isGroupMarker() => getId() != null;
    }
}
