/*
 * Resize listener that reapplies the card's icon, title color and background each time the card is
 * resized.
 */
using org.eclipse.swt.events;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    internal class TopicsIntegratedBC_3 : ControlAdapter
    {
        internal TopicsIntegratedBC _owner;

        internal TopicsIntegratedBC_3(TopicsIntegratedBC tibc)
        {
            _owner = tibc;
        }

        public override void controlResized(ControlEvent e)
        {
            TopicsIntegratedBC.applyColors(_owner);
        }
    }
}
