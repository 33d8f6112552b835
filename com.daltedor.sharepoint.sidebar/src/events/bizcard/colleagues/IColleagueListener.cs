namespace com.daltedor.sharepoint.sidebar.events.bizcard.colleagues
{
	/// <summary>
	/// Hears the ColleagueEvents of the colleagues manager (colleague added, removed, list changed...).
	/// </summary>
	public interface IColleagueListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		void handleEvent(ColleagueEvent e);
	}
}
