// Stand-in for org.eclipse.jface.action.GroupMarker (JFace): an invisible group marker

namespace org.eclipse.jface.action
{
    public class GroupMarker : AbstractGroupMarker
    {
        public GroupMarker(string groupName) : base(groupName) { }

        public override bool isVisible() => false;
    }
}
