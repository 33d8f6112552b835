namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// Names for the site-selection flags of IConfigurationProvider.getSiteConfigurations: the
	/// stored sites, the rule-derived My Site and the offline site. Together they are VisibleSites.
	/// </summary>
	public static class SiteConfigType
	{
		public const int PlainSite = IConfigurationProvider.PersistentSites;
		public const int IncludeRule = IConfigurationProvider.WithMySite;
		public const int Offline = IConfigurationProvider.WithOfflineSite;
	}
}
