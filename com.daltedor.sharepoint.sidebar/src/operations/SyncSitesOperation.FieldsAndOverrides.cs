using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util;
using java.util.regex;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// The fields of SyncSitesOperation (the query parameters a site's flags are written to in its
	/// link) and the overrides that pass the generic sync calls to the site-typed methods.
	/// </summary>
	public partial class SyncSitesOperation
	{
		private static java.util.logging.Logger Log;

		private const string owa = "owa=true";
		private const string supportsPreview = "preview=true";
		private const string hideSubSites = "hidesubsites=true";
		private const string provisioned = "provisioned=true";

		private static Pattern owaPattern, supportsPreviewPattern, hidePattern, provisionedPattern, portPattern;
		private static Pattern owaPatternR, supportsPreviewPatternR, hidePatternR, provisionedPatternR;

		protected internal override ISyncedItem createSyncedItem(ContentLink link)
		{
			return createSyncedSite(link);
		}

		protected internal override void resetSyncedItem(ISyncedItem serverItem, ILocalSyncedItem localItem)
		{
			resetSyncedItem((ISiteConfiguration)serverItem, (ISiteConfiguration)localItem);
		}

		protected internal override void deleteSyncedItem(ILocalSyncedItem localItem)
		{
			deleteSyncedItem((ISiteConfiguration)localItem);
		}

		protected internal override ContentLink createNewLink(ILocalSyncedItem localItem, ISyncedItem serverItem)
		{
			return createNewLink((ISiteConfiguration)localItem, (ISiteConfiguration)serverItem);
		}

		protected internal override void addSyncedItem(ISyncedItem serverItem)
		{
			addSyncedItem((ISiteConfiguration)serverItem);
		}

		protected internal override ISyncedItem getSame(Map serverItems, ILocalSyncedItem item)
		{
			return getSame(serverItems, (ISiteConfiguration)item);
		}
	}
}
