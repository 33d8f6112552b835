/*
 * Sets up an activity manager for one user profile by registering its two activity sources when
 * constructed.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar
{
	public class ProfileActivityManager : com.daltedor.sharepoint.social.profile.sidebar.activities.ActivityManager
	{
		public ProfileActivityManager(com.daltedor.contentlibrary.UserProfile2 profile)
		{
			// This source gets only the account name; the next gets the whole profile.
			this.addSource(new com.daltedor.sharepoint.social.profile.sidebar.activities.sources.ProfileActivitySource(profile.getAccountName()));
			this.addSource(new com.daltedor.sharepoint.social.profile.sidebar.activities.sources.ProfileDocumentActivitiesSource(profile));
		}
	}
}
