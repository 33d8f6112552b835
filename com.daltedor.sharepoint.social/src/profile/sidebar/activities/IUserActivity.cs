/*
 * Feed item with properties that has a settable date, a source key and a unique ID. It can be
 * updated from another activity, and changeUser returns an activity for a different
 * UserSelectionInfo.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	using Date = java.util.Date;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using IFeedItemView = Obvaro.SDK.Social.Internal.IFeedItemView;
	using IProperties = com.daltedor.utils.IProperties;

	public interface IUserActivity : IFeedItemView, IProperties
	{
		Date getDate();
		string getSourceKey();
		string getUniqueID();
		void updateFrom(IUserActivity iua);
		void setDate(Date d);
		UserSelectionInfo getUserInfo();
		IUserActivity changeUser(UserSelectionInfo usi);
	}
}
