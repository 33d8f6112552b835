using System;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// Keys of the texts and switches that the resource provider of a server type supplies, and
	/// the lookup of that provider (contributed to com.daltedor.sharepoint.sidebar.resourceProvider)
	/// for a site, an item or the sidebar's current location.
	/// </summary>
	public sealed class ResourceProvider : java.lang.Enum
	{
		private static readonly string[] names = new string[]
		{
			"OneClk", "PropEdit", "Thrc", "AppName", "TestErrorMessage", "Management", "ShowViewNameInTitle",
			"ShareDialogTitle", "ERROR_SHARING_FAILED", "isEnterprise", "showDocViews", "fcr", "fcs", "fcu", "fcw"
		};

		private static readonly ResourceProvider[] allValues = create();

		private ResourceProvider(string name, int ordinal) : base(name, ordinal)
		{
		}

		private static ResourceProvider[] create()
		{
			ResourceProvider[] values = new ResourceProvider[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				values[i] = new ResourceProvider(names[i], i);
			}
			return values;
		}

		public static ResourceProvider[] values()
		{
			return (ResourceProvider[])allValues.Clone();
		}

		public static ResourceProvider valueOf(string name)
		{
			return (ResourceProvider)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ResourceProvider>.Value, name);
		}

		public static ResourceProvider OneClk => allValues[0];
		public static ResourceProvider PropEdit => allValues[1];
		public static ResourceProvider Thrc => allValues[2];
		public static ResourceProvider AppName => allValues[3];
		public static ResourceProvider TestErrorMessage => allValues[4];
		public static ResourceProvider Management => allValues[5];
		public static ResourceProvider ShowViewNameInTitle => allValues[6];
		public static ResourceProvider ShareDialogTitle => allValues[7];
		public static ResourceProvider ERROR_SHARING_FAILED => allValues[8];
		public static ResourceProvider isEnterprise => allValues[9];
		public static ResourceProvider showDocViews => allValues[10];
		public static ResourceProvider fcr => allValues[11];
		public static ResourceProvider fcs => allValues[12];
		public static ResourceProvider fcu => allValues[13];
		public static ResourceProvider fcw => allValues[14];

		#region key values

		public bool isTrueFor(ISiteConfiguration config)
		{
			IResourceProvider provider = instance(config);
			return provider != null && provider.isTrue(this);
		}

		public bool isTrueFor(BaseViewItem item)
		{
			IResourceProvider provider = instance(item);
			return provider != null && provider.isTrue(this);
		}

		public bool isTrueFor(ContentNode node)
		{
			IResourceProvider provider = instance(node);
			return provider != null && provider.isTrue(this);
		}

		public string getStringFor(ISiteConfiguration config)
		{
			IResourceProvider provider = instance(config);
			return provider == null ? null : provider.getString(this);
		}

		public string getStringFor(BaseViewItem item)
		{
			IResourceProvider provider = instance(item);
			return provider == null ? null : provider.getString(this);
		}

		/// <summary>Whether any enabled provider has the switch on.</summary>
		public bool istrueForAnyProvider()
		{
			foreach (IResourceProvider provider in ResourceHelper.instance().getEnabledProviders())
			{
				if (provider.isTrue(this))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region provider lookup

		/// <summary>
		/// The enabled provider of the site's server type; without one the first enabled provider
		/// (null when there is none).
		/// </summary>
		public static IResourceProvider instance(ISiteConfiguration config)
		{
			return forServerType(config == null ? null : config.getServerType());
		}

		private static IResourceProvider forServerType(string serverType)
		{
			ResourceHelper helper = ResourceHelper.instance();
			IResourceProvider provider = helper.getEnabledProvider(serverType);
			if (provider == null)
			{
				IResourceProvider[] providers = helper.getEnabledProviders();
				provider = providers.Length == 0 ? null : providers[0];
			}
			return provider;
		}

		public static IResourceProvider instance(BaseViewItem item)
		{
			if (item is ViewItem)
			{
				return instance(((ViewItem)item).getConfiguration());
			}
			if (item is FavoriteViewItem)
			{
				return instance(((FavoriteViewItem)item).getFavorite());
			}
			return instance((ISiteConfiguration)null);
		}

		public static IResourceProvider instance(ContentNode node)
		{
			ContentSite site = node == null ? null : node.getSite();
			if (site == null)
			{
				return instance((ISiteConfiguration)null);
			}
			ISiteConfiguration config = SiteHelper.findSiteConfiguration(site.getUrl());
			return config != null ? instance(config) : forServerType(((com.daltedor.utils.IPropertiesBase)site).getString("site.ServerTypeName"));
		}

		public static IResourceProvider instance(IFavorite fav)
		{
			return instance(fav == null ? null : SiteHelper.findSiteConfiguration(fav.getSiteUrl()));
		}

		/// <summary>The provider of the site the sidebar shows.</summary>
		public static IResourceProvider instance(SideBarViewPart sidebar)
		{
			return instance(sidebar == null || sidebar.getModel() == null ? null : sidebar.getModel().getSiteConfiguration());
		}

		public static IResourceProvider.ISearchProvider searchInstance(ISiteConfiguration config)
		{
			IResourceProvider provider = instance(config);
			return provider == null ? null : provider.getSearchProvider();
		}

		public static IResourceProvider.ISearchProvider searchInstance(BaseViewItem item)
		{
			IResourceProvider provider = instance(item);
			return provider == null ? null : provider.getSearchProvider();
		}

		public static IResourceProvider.ISearchProvider searchInstance(SideBarViewPart sidebar)
		{
			IResourceProvider provider = instance(sidebar);
			return provider == null ? null : provider.getSearchProvider();
		}

		#endregion
	}
}
