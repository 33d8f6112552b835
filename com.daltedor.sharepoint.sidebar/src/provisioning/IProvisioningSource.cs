namespace com.daltedor.sharepoint.sidebar.provisioning {

	/**
	 * Source to check on startup for provisions.
	 * also used in Provisioning Store, for configuration
	 */
	public interface IProvisioningSource {

		/// <summary>
		/// Configuration key under which provisioned sites are stored.
		/// </summary>
		public const string SitesKey = "Sites";

		/**
		 * Returns a list of com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration
		 */
		java.util.List getProvisionedSites();

		/// <summary>
		/// Identifies this source among several provisioning sources.
		/// </summary>
		string getId();
	}
}
