using com.daltedor.sharepoint.sidebar.events;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	/// <summary>
	/// Receives the TabEvents a sidebar tab fires.
	/// </summary>
	public interface ITabListener : IEventListener
	{
	}
}
