using com.daltedor.sharepoint.sidebar.events;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	/// <summary>
	/// An event of a sidebar tab; its type is a TabEventType.
	/// </summary>
	public class TabEvent : Event
	{
		public TabEvent(TabEventType type)
			: base(type)
		{
		}
	}
}
