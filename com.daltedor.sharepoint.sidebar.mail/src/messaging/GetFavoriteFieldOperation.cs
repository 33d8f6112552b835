/*
 * Answers a request for one named property of a favorite location, given as a two-element string
 * array holding an identifier and a field name. The identifier is either a provisioned-list key,
 * recognised by its "FavoriteList" prefix and resolved through the settings provider, or an
 * encoded favorite decoded by SiteHelper.fromBase64. The field name then selects a branch: most
 * return a getter's value directly, while the verifiable and offline flags scan the site
 * configuration list and return "true" or "false". An unresolved favorite or an unknown field name
 * yields an empty string. getFavoriteTypeName maps the favorite's type onto the names returned for
 * "LocationType".
 */
using System;
using ikvm.@internal;
using java.util;
using java.util.logging;
using com.daltedor.settings;
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class GetFavoriteFieldOperation : com.daltedor.sharepoint.sidebar.messaging.DirectMessage
	{
		/// <summary>
		/// Assigned once by the static constructor and used only to record failures while encoding
		/// a favorite for "SerializedLocation".
		/// </summary>
		private static Logger Log;

		static GetFavoriteFieldOperation()
		{
			GetFavoriteFieldOperation.Log = Logger.getLogger(ClassLiteral<GetFavoriteFieldOperation>.Value.getName());
		}

		public GetFavoriteFieldOperation() : base()
		{
		}

		/// <summary>
		/// msg must hold at least two elements, since both are read before anything else happens.
		/// Field names are matched with case-sensitive string.Equals, so "title" falls through to
		/// the empty-string result.
		/// </summary>
		protected internal override string handle(string[] msg)
		{
			string folderId = msg[0];
			string field = msg[1];
			// The prefix test is ordinal, so culture settings cannot change which of the two
			// resolution paths is taken.
			com.daltedor.sharepoint.sidebar.favorites.IFavorite tempVar = folderId.StartsWith("FavoriteList", StringComparison.Ordinal) ? (com.daltedor.sharepoint.sidebar.favorites.IFavorite)new com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite((com.daltedor.settings.ISettingsProvider)com.daltedor.common.Activator.getSettingsProvider(), folderId) : (com.daltedor.sharepoint.sidebar.favorites.IFavorite)SiteHelper.fromBase64(folderId);
			com.daltedor.sharepoint.sidebar.favorites.IFavorite fav = tempVar;
			// Whichever path produced the favorite, a null result returns "" for every field name.
			if (fav == null)
			{
				return "";
			}
			else if (field.Equals("LocationUrl"))
			{
				string folderPath = ((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getFolderPath();
				string url = ((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getSiteUrl();
				// If folderPath is empty, only the site URL is returned. Otherwise the two are
				// joined with a slash, so site "S" with folder "F/G" gives "S/F/G".
				return !com.daltedor.common.JTextUtil.notEmpty(folderPath) ? url : com.daltedor.common.JTextUtil.format("{0}/{1}", new object[] { url, folderPath });
			}
			else if (field.Equals("BreadcrumbSplitter"))
			{
				return com.daltedor.sharepoint.sidebar.favorites.Favorite.splitter();
			}
			else if (field.Equals("FullUrl"))
			{
				return ((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getFullUrl();
			}
			else if (field.Equals("DocumentName"))
			{
				return ((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getDocumentName();
			}
			else if (field.Equals("BreadCrumbs"))
			{
				return com.daltedor.sharepoint.sidebar.favorites.Favorite.getBreadCrumbs((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav);
			}
			else if (field.Equals("ShortBreadCrumbs"))
			{
				return ((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getShortBreadCrumbs();
			}
			else if (field.Equals("LocationType"))
			{
				return getFavoriteTypeName((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav);
			}
			else if (field.Equals("ServerType"))
			{
				return com.daltedor.sharepoint.sidebar.favorites.Favorite.getFavoriteServerType((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav);
			}
			else if (field.Equals("ServerTypeDisplayName"))
			{
				return com.daltedor.sharepoint.sidebar.favorites.Favorite.getFavoriteServerTypeDisplayName((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav);
			}
			else if (field.Equals("LocationIsVerifiable"))
			{
				// When recipient access verification is off in the email configuration, this
				// branch skips all lookups and returns "false".
				if (com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().VerifyRecipientsAccess)
				{
					List sitesConfigList = SiteHelper.getSitesConfigurationList(83);
					com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = com.daltedor.sharepoint.sidebar.extensions.SitesConfiguration.findSiteConfiguration(((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getSiteUrl(), sitesConfigList);
					// A site with no matching configuration, or one that supports ad hoc sharing,
					// ends with "false" without any scan.
					if (siteConfiguration != null && !siteConfiguration.supportsAdHocSharing())
					{
						string siteTop = com.daltedor.common.JWebUtil.getTopLevelSiteURL(((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getSiteUrl());
						Iterator sitesIterator = sitesConfigList.iterator();
						while (sitesIterator.hasNext())
						{
							com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration sites = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)sitesIterator.next();
							// The scan covers the whole configuration list rather than only the
							// matched entry. The first entry under the same top-level site that
							// has CanVerifyAccess set returns "true".
							if (com.daltedor.common.JFileUtil.urlStartsWith(sites.getSiteUrl(), siteTop) && com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.CanVerifyAccess.isTrue(sites))
							{
								return "true";
							}
						}
					}
				}
				return "false";
			}
			else if (field.Equals("LocationIsOffline"))
			{
				List sitesConfigList = SiteHelper.getSitesConfigurationList(4);
				com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = com.daltedor.sharepoint.sidebar.extensions.SitesConfiguration.findSiteConfiguration(((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getSiteUrl(), sitesConfigList);
				// Unlike the verifiable branch, no property is checked here: a matched
				// configuration plus any list entry under the same top-level site is enough for
				// "true".
				if (siteConfiguration != null)
				{
					string siteTop = com.daltedor.common.JWebUtil.getTopLevelSiteURL(((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getSiteUrl());
					Iterator sitesIterator = sitesConfigList.iterator();
					while (sitesIterator.hasNext())
					{
						com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration sites = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)sitesIterator.next();
						if (com.daltedor.common.JFileUtil.urlStartsWith(sites.getSiteUrl(), siteTop))
						{
							return "true";
						}
					}
				}
				return "false";
			}
			else if (field.Equals("LocationIsUploadEnabled"))
			{
				// Whether upload is allowed is decided by the favorite's type, which is given the
				// favorite itself; the boolean is turned into "true" or "false".
				return !((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getType().canUpload((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav) ? "false" : "true";
			}
			else if (field.Equals("Title"))
			{
				return ((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav).getTitle();
			}
			else
			{
				// An IOException while encoding is logged at SEVERE level and then falls through
				// to the shared empty-string return.
				if (field.Equals("SerializedLocation"))
				{
					try
					{
						return SiteHelper.toBase64((com.daltedor.sharepoint.sidebar.favorites.IFavorite)fav);
					}
					catch (java.io.IOException e)
					{
						Log.log(java.util.logging.Level.SEVERE, "", e);
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Checks run in a fixed order against the type value. Both channel types report the same
		/// team-channel name, a document library reports "Library", and any other type, including a
		/// null one, falls back to "Site".
		/// </summary>
		private string getFavoriteTypeName(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType type = fav.getType();
			if (type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.DocumentSet)
			{
				return "DocumentSet";
			}
			if (type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.Folder)
			{
				return "Folder";
			}
			if (type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.Office365Team)
			{
				return "Office365Team";
			}
			if (type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.Office365Group)
			{
				return "Office365Group";
			}
			if (type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.DocumentLibrary)
			{
				return "Library";
			}
			if (type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.Office365PrivateChannel
				|| type == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.Office365TeamChannel)
			{
				return "Office365TeamChannel";
			}
			return "Site";
		}
	}
}
