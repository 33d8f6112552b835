namespace com.daltedor.sharepoint.sidebar.events.bizcard
{
	/// <summary>
	/// Hears the BizcardEvents of a business card (person selected, full profile, not interested...).
	/// </summary>
	public interface IBizcardListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		void handleEvent(BizcardEvent e);
	}
}
