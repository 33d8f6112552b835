namespace com.daltedor.sharepoint.sidebar.mail.extensions
{

	/** Interface for {@link MailHeaderMapping} List changes listener */
	public interface ConfigChangeListener
	{
		/// <summary>
		/// Receives the whole provisioned mapping list, not a single changed mapping.
		/// </summary>
		void mappingChanged(ProvisionedMailHeaderMappingList pmhml);
	}

}
