/*
 * Wraps one site configuration as an openable, refreshable container node in the sidebar. Its
 * name, URLs, id, icon and tooltip all come from that configuration. Equality and hashing also use
 * the configuration, so two items over equal configurations are equal. editConfigIfNeeded can
 * replace the configuration after an edit through SiteHelper.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.view
{
	public class SiteConfigViewItem : BaseViewItem
	{
		internal ISiteConfiguration _config;

		[LineNumberTable(40)]
		public virtual ISiteConfiguration getConfiguration()
		{
			return _config;
		}

		[LineNumberTable(new byte[] {159, 137, 162, 137, 104})]
		public SiteConfigViewItem(ISiteConfiguration conf)
		{
			_config = conf;
		}

		[LineNumberTable(45)]
		public override string getName()
		{
			return _config.getFriendlyName();
		}

		[LineNumberTable(new byte[] {159, 130, 130, 127, 5})]
		public virtual void editConfigIfNeeded(Shell shell)
		{
			// The result of the edit is stored in _config, with the current configuration passed
			// to JTextUtil.valOrDefault as the fallback.
			_config = (ISiteConfiguration)JTextUtil.valOrDefault((object)SiteHelper.editProvisionedSiteIfNeeded(_config, shell, true), (object)_config);
		}

		[LineNumberTable(61)]
		public override string getAccessUrl()
		{
			return _config.getSiteUrl();
		}

		[LineNumberTable(71)]
		public override string getFullUrl()
		{
			return _config.getSiteUrl();
		}

		[LineNumberTable(30)]
		public override bool isContainer()
		{
			return true;
		}

		[LineNumberTable(35)]
		public override bool canRefresh()
		{
			return true;
		}

		[LineNumberTable(new byte[] {159, 129, 162, 127, 15, 63, 0})]
		public override string getToolTipText()
		{
			// Builds two lines joined by "\n": the formatted site name, then the formatted access
			// URL.
			return new java.lang.StringBuilder().append(JTextUtil.format(SideBarMessages.SiteItemToolTip, new object[1] {getName()})).append("\n").append(JTextUtil.format(SideBarMessages.ViewItemTooltipAddress, new object[1] {getAccessUrl()})).toString();
		}

		[LineNumberTable(66)]
		public override bool canOpen()
		{
			return true;
		}

		[LineNumberTable(76)]
		protected internal override int protectedHashCode()
		{
			// The hash and equals both use _config, so they stay consistent with each other.
			return java.lang.Object.instancehelper_hashCode(_config);
		}

		[LineNumberTable(81)]
		public override bool equals(object other)
		{
			if (other is SiteConfigViewItem && java.lang.Object.instancehelper_equals(_config, ((SiteConfigViewItem)other)._config))
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(86)]
		public override ViewItemType getType()
		{
			return ViewItemType.Site;
		}

		[LineNumberTable(91)]
		public override string getId()
		{
			return _config.getUniqueIdentifier();
		}

		/// <summary>
		/// Always 0, whatever the string id is.
		/// </summary>
		[LineNumberTable(99)]
		public override int getIdAsInt()
		{
			return 0;
		}

		[LineNumberTable(104)]
		public override Image getImage(ImgType type)
		{
			return ResourceProvider.instance(_config).getSiteIcon(_config, type);
		}

		[LineNumberTable(new byte[] {159, 115, 98, 110, 103})]
		public override string getString(string property)
		{
			// Answers "true" for node.UrlBasedBreadCrumb and passes every other property to the
			// base class.
			if ("node.UrlBasedBreadCrumb".Equals(property))
			{
				return "true";
			}
			return base.getString(property);
		}
	}
}
