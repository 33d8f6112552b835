namespace com.daltedor.sharepoint.sidebar.events.bizcard.follow
{
	using System.Runtime.CompilerServices;

	using Event = com.daltedor.sharepoint.sidebar.events.Event;

	/// <summary>
	/// Event signals for follow/unfollow feature
	/// </summary>
	public class FollowEvent : Event
	{
		/// <summary>
		/// The FollowData becomes the untyped event data, which listeners cast back to read the
		/// resource type and id.
		/// </summary>
		public FollowEvent(FollowEventType type, FollowData data) : base(type, data)
		{
		}
	}

}
