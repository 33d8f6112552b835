/*
 * Narrows the aggregated document activity source to one provisioned favorite.
 * getFollowedLocations returns a one-element list holding that favorite. ensureInitailized asks
 * the favorite to initialize, serialized through a lock that every instance shares. Activity-type
 * filtering gives Boolean3.None for every item, whatever the item or the states passed in.
 */
using ArrayList = java.util.ArrayList;
using IFeedItemView = Obvaro.SDK.Social.Internal.IFeedItemView;
using LinkType = Obvaro.SDK.Social.Internal.LinkType;
using IWrappedMap = Obvaro.SDK.IWrappedMap;
using Boolean3 = Obvaro.SDK.Social.Internal.Boolean3;
using ProvisionedFavorite = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite;
using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
public class SingleFavoriteActivitiesSource : global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.AggregatedDoumentActivitiesSource
{
	/// <summary>
	/// Static and created in the static constructor, so initialization is serialized across all
	/// instances, even when they hold different favorites.
	/// </summary>
	private static readonly global::System.Object SingleInitLock;
	private readonly global::com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite _fav;
	public SingleFavoriteActivitiesSource(global::com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite fav)
	{
		_fav = fav;
	}
	
	public virtual global::com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite getFavorite()
	{
		return _fav;
	}
	
	static SingleFavoriteActivitiesSource()
	{
		SingleInitLock = new global::java.lang.Object();
	}
	
	public override void ensureInitailized()
	{
		// Returns early when there is no favorite or when isInitialized(false) reports it is
		// ready; only otherwise is the shared lock taken.
		if (((global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.SingleFavoriteActivitiesSource)this)._fav == null || ((global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.SingleFavoriteActivitiesSource)this)._fav.isInitialized(false))
		{
			return;
		}
		// isInitialized(true) runs inside the lock, so concurrent callers invoke it one at a time;
		// its return value is not used.
		lock (global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.SingleFavoriteActivitiesSource.SingleInitLock)
		{
			((global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.SingleFavoriteActivitiesSource)this)._fav.isInitialized(true);
		}
	}
	
	/// <summary>
	/// Arrays.asList gives a fixed-size list with exactly one element, which is null when the
	/// source was built without a favorite.
	/// </summary>
	protected internal override global::java.util.Collection getFollowedLocations()
	{
		return global::java.util.Arrays.asList((object[])new global::com.daltedor.sharepoint.sidebar.favorites.IFavorite[1]{((global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.SingleFavoriteActivitiesSource)this)._fav});
	}
	
	/// <summary>
	/// Gives Boolean3.None for every item, ignoring both the feed item and the activity states
	/// passed in.
	/// </summary>
	public override global::Obvaro.SDK.Social.Internal.Boolean3 isActivityTypeInFilter(global::Obvaro.SDK.Social.Internal.IFeedItemView feedItemView, global::Obvaro.SDK.IWrappedMap _activityStates)
	{
		return global::Obvaro.SDK.Social.Internal.Boolean3.None;
	}
}
}
