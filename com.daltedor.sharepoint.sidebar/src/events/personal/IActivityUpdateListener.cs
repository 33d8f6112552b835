namespace com.daltedor.sharepoint.sidebar.events.personal
{
	/// <summary>
	/// Hears the ActivityUpdateEvents of the micro-blogger manager (status update posted...).
	/// </summary>
	public interface IActivityUpdateListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		void handleEvent(ActivityUpdateEvent e);
	}
}
