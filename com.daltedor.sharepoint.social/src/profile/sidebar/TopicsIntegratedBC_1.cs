/*
 * Runnable queued by refreshIfNeeded on the UI thread. It refreshes the card's collage, then
 * clears the flag so later calls do nothing until another failed handshake sets it again.
 */
using java.lang;
using com.daltedor.common;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    internal class TopicsIntegratedBC_1 : Object, Runnable
    {
        internal TopicsIntegratedBC _owner;

        internal TopicsIntegratedBC_1(TopicsIntegratedBC tibc)
        {
            _owner = tibc;
        }

        public virtual void run()
        {
            TopicsIntegratedBC.getCollage(_owner).refresh();
            TopicsIntegratedBC.setNeedsRefresh(_owner, false);
        }
    }
}
