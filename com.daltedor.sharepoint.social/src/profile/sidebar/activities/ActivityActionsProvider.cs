/*
 * Card actions for one activity feed item, all delegated to a single FeedItemViewActionsProvider
 * built from that item.
 */
using com.daltedor.sharepoint.sidebar.social.actions;
using Obvaro.SDK.Social.Internal;
using com.daltedor.sharepoint.social.profile.sidebar;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public class ActivityActionsProvider : CardActionsProvider
    {
        public ActivityActionsProvider(IFeedItemView userActivity)
        {
            addProvider(new FeedItemViewActionsProvider(userActivity));
        }
    }
}
