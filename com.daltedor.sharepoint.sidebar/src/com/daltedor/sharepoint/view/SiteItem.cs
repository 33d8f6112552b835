/*
 * Represents a content site as a live view item whose title is fixed when it is built: the
 * configured friendly name when useFriendlyName allows it, otherwise the site's own name. getName
 * adds right-to-left embedding to that title on RTL builds. The tooltip joins the formatted name
 * with the site description, wrapped at 50 characters.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar;

namespace com.daltedor.sharepoint.view
{
	public class SiteItem : ViewItem
	{
		private string _title;

		public SiteItem(ContentSite site, ISiteConfiguration configuration)
			: base(site, configuration)
		{
			// If either argument is null, _title stays null, so getName and getTitle return null
			// until setTitle is called.
			if (site != null && configuration != null)
			{
				_title = ((!useFriendlyName(site, configuration)) ? site.getName() : configuration.getFriendlyName());
			}
		}

		public override string getName()
		{
			if (BrandingProvider.IsRtlVersion.isTrue(new object[0]))
			{
				return JTextUtil.useRightToLeftEmbedding(_title);
			}
			return _title;
		}

		public static string wrapDescriptionTooltip(string description, int wrapLen)
		{
			// Wrapping runs twice, first at spaces and then at slashes, so text with no spaces can
			// still be broken.
			description = JTextUtil.wrapToMultiLineString(description, " ", wrapLen);
			description = JTextUtil.wrapToMultiLineString(description, "/", wrapLen);
			// An empty description adds nothing to the tooltip; otherwise the label and text start
			// on a new line.
			return (!JTextUtil.notEmpty(description)) ? "" : ('\n' + SideBarMessages.SiteItemDescriptionToolTip + description);
		}

		private static bool useFriendlyName(ContentSite site, ISiteConfiguration configuration)
		{
			if (configuration == null)
			{
				return false;
			}
			if (site == null && configuration != null)
			{
				return true;
			}
			string text = JFileUtil.normalizeUrl(site.getUrl(), false);
			string text2 = JFileUtil.normalizeUrl(configuration.getSiteUrl(), false);
			// The friendly name is used only for a site that is not a collection and is its own
			// root, with DoNotUseProperSiteName false, and with both normalized URLs non-empty and
			// equal ignoring case.
			if (!(site is ContentSiteCollection) && (object)site.getRootSite() == (object)site.getSite() && ISiteConfiguration.Properties.DoNotUseProperSiteName.isFalse(configuration) && JTextUtil.notEmptyEqualsIgnoreCase(text, text2))
			{
				return true;
			}
			return false;
		}

		private string getSiteDescription(bool refresh)
		{
			return getSite().getSiteDescription(refresh);
		}

		public override ViewItemType getType()
		{
			return ViewItemType.Live;
		}

		public override string getTitle()
		{
			return _title;
		}

		public virtual void setTitle(string title)
		{
			_title = title;
		}

		public override object getAdapter(java.lang.Class adapter)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string protectedGetTooltipText(bool refresh)
		{
			return JTextUtil.format(SideBarMessages.SiteItemToolTip, new object[] { getName() }) + wrapDescriptionTooltip(getSiteDescription(refresh), 50);
		}

		public override SortingField getAllowableSortColumn(SortingField userOrderBy)
		{
			// "--LastSync--" is passed back unchanged; null and every other field go to the base
			// rule.
			if (userOrderBy != null && java.lang.String.instancehelper_equals("--LastSync--", userOrderBy.fieldName))
			{
				return userOrderBy;
			}
			return base.getAllowableSortColumn(userOrderBy);
		}
	}
}
