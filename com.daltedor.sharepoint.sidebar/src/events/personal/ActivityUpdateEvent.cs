namespace com.daltedor.sharepoint.sidebar.events.personal
{
	using System.Runtime.CompilerServices;

	using Event = com.daltedor.sharepoint.sidebar.events.Event;

	/// <summary>
	/// Represents an activity update event that passes <seealso cref="ActivityUpdateEventData"/> to its listeners.
	/// </summary>

	public class ActivityUpdateEvent : Event
	{
		/// <summary>
		/// The event data is passed on untyped, so listeners cast it back to
		/// ActivityUpdateEventData.
		/// </summary>
		public ActivityUpdateEvent(ActivityUpdateEventType type, ActivityUpdateEventData eventData) : base(type, eventData)
		{
		}
	}

}
