namespace com.daltedor.sharepoint.sidebar.events.bizcard.communities
{
	using System.Runtime.CompilerServices;

	using IListEntry = com.daltedor.social.IListEntry;
	using Event = com.daltedor.sharepoint.sidebar.events.Event;

	/// <summary>
	/// Signals that something changed on the communities bizcard
	/// </summary>
	public class CommunityEvent : Event
	{
		/// <summary>
		/// The community entry becomes the event data, so listeners get it back as an untyped
		/// object and cast it to IListEntry.
		/// </summary>
		public CommunityEvent(CommunityEventType type, IListEntry communityEntry) : base(type, communityEntry)
		{
		}
	}

}
