/*
 * One activity source, named by its source key. It is set up through ensureInitailized and returns
 * an ActivitySourceResult for given FeedGetParams. It also reports updates per RefreshType and
 * whether another feed page exists, and answers filter checks with a three-valued Boolean3.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	using List = java.util.List;
	using FeedGetParams = Obvaro.SDK.Social.Internal.FeedGetParams;
	using IFeedItemView = Obvaro.SDK.Social.Internal.IFeedItemView;
	using IActivityType = Obvaro.SDK.Social.Internal.IActivityType;
	using RefreshType = Obvaro.SDK.Social.Internal.RefreshType;
	using Boolean3 = Obvaro.SDK.Social.Internal.Boolean3;
	using IWrappedMap = Obvaro.SDK.IWrappedMap;

	public interface IActivitySource
	{
		 string getSourceKey();
		 void ensureInitailized();
		 ActivitySourceResult getActivities(FeedGetParams fgp);
		 bool isUpdated(RefreshType rt);
		 List getSupportedActivityTypes();
		 Boolean3 isActivityTypeInFilter(IFeedItemView ifiv, IWrappedMap iwm);
		 bool hasNextPageInFeed(FeedGetParams fgp);
		 object getMaxNextPageDescriptor(object obj1, object obj2);
	}

}
