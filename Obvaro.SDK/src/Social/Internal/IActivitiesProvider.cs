using com.daltedor.contentlibrary.feed;
using com.daltedor.social;
using com.daltedor.utils;

namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// A source of activity-feed items for the social views.
    /// </summary>
    public interface IActivitiesProvider
    {
        /// <summary>
        /// Gets the social server site (ActivityConsts.INIT_SOCIAL_SERVER_SITE) and the signed-in
        /// user's profile (ActivityConsts.INIT_LOGGED_IN_USER_PROFILE).
        /// </summary>
        void init(IProperties initProps);

        /// <summary>The provider's settings, e.g. ActivityConsts.PROV_PERSIST.</summary>
        IProperties getConfigurationProperties();

        /// <summary>The key its paging state is kept under.</summary>
        string getProviderKey();

        /// <summary>A view of the item, or null when the item is not this provider's.</summary>
        IFeedItemView createFeedItemView(IFeedItem item);

        ActivityProviderResult getActivityFeed(FeedGetParams getParams, PageArguments pageArguments, string accountName);

        /// <summary>The IActivityType items the user can filter by, or null.</summary>
        IWrappedList getSupportedActivityTypes();

        /// <summary>
        /// Whether the item passes the filter, given the IActivityFilterState of each activity
        /// type; None leaves the decision to the caller.
        /// </summary>
        Boolean3 isActivityTypeInFilter(IFeedItemView feedItemView, IWrappedMap activityStates);
    }
}
