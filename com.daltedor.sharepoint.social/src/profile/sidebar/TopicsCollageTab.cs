/*
 * Collage tab used inside a TopicsIntegratedBC card. It has no container margin and no actions
 * bar. When a handshake reports a false status, it marks its owning card as needing a refresh,
 * which the card carries out later in refreshIfNeeded.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.tabs;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    internal class TopicsCollageTab : CollageTab
    {
        internal TopicsIntegratedBC _owner;

        internal TopicsCollageTab(TopicsIntegratedBC owner, SideBarViewPart sidebar, Composite parent, int style, string url, bool allowInitialNavigation)
            : base(sidebar, parent, style, url, allowInitialNavigation)
        {
            _owner = owner;
        }

        protected internal override int getContainerMargin()
        {
            return 0;
        }

        protected internal override void createActionsBar(Composite parent)
        {
        }

        protected internal override void onHandshakeDone(string sessionId, string status, string message)
        {
            base.onHandshakeDone(sessionId, status, message);
            // The base handler always runs first. Only a false status sets the owner's flag; the
            // flag is cleared elsewhere, by TopicsIntegratedBC_1 after it refreshes the collage.
            if (JTextUtil.isFalse(status))
            {
                TopicsIntegratedBC.setNeedsRefresh(_owner, true);
            }
        }
    }
}
