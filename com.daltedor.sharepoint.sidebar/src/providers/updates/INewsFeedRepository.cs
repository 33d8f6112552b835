/*
 * Stores and reads news feed items per user and site, and deletes items older than a given date.
 */
using java.util;

using com.daltedor.contentlibrary.feed;

namespace com.daltedor.sharepoint.sidebar.providers.updates {

	public interface INewsFeedRepository {

		IFeedItem[] getFeedItems(string userName, string siteUrl, int eventTo);

		void persistData(string userName, string siteUrl, params IFeedItem[] ifiarr);

		void deleteOldFeedItems(Calendar c);
	}
}
