/*
 * Restricts the news-feed activity source to one account. The constructor sets the inherited
 * account fields, and the source key gains the account name so that each account's source gets a
 * distinct key.
 */
using IWrappedMap = Obvaro.SDK.IWrappedMap;
using LinkType = Obvaro.SDK.Social.Internal.LinkType;
using ProvisionedFavorite = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite;
using SocialProvider = com.daltedor.sharepoint.sidebar.extensions.SocialProvider;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
public class ProfileActivitySource : global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NewsFeedActivitySource
{
	public ProfileActivitySource(global::System.String accountNameP)
	{
		accountName = accountNameP;
		// Tells the base class that this source depends on accountName being set.
		requiresAccountName = true;
		// Read once at construction, so a later change to the NotifyColleagues setting does not
		// affect an existing instance.
		notifyColleagues = global::com.daltedor.sharepoint.sidebar.extensions.SocialProvider.NotifyColleagues.isTrue();
	}
	
	public override global::System.String getSourceKey()
	{
		// Joins the base key, an underscore and the account name; a base key "feed" and account
		// "acct1" give "feed_acct1".
		return new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)base.getSourceKey())).append('_').append(accountName).toString();
	}
}
}
