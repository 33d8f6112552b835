/*
 * User activity and feed item view that also returns the ProvisionedFavorite it carries through
 * getFavorite.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	using IFeedItemView = Obvaro.SDK.Social.Internal.IFeedItemView;
	using ProvisionedFavorite = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite;

	public interface IFavoriteActivity : IUserActivity, IFeedItemView
	{
		ProvisionedFavorite getFavorite();
	}

}
