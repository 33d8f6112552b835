namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	/// <summary>
	/// Hears the SourceProviderEvents of an activities source provider (sources added, removed or
	/// modified).
	/// </summary>
	public interface SourceProviderEventListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		void handleEvent(SourceProviderEvent e);
	}
}
