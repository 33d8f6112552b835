/*
 * Mutable options that ContentSiteConnection.createContentNode passes straight to the factory.
 */
namespace com.daltedor.contentlibrary
{
	public class CreateUrlOptions
	{
		public eRefreshCacheOptions refreshOptions;
		public bool bRetryWithParentFolder;
		public ContentSite relatedSite;
		public bool bFallback;
	}
}
