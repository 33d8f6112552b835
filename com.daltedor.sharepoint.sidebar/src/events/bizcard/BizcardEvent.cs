namespace com.daltedor.sharepoint.sidebar.events.bizcard
{
	using System.Runtime.CompilerServices;

	using Event = com.daltedor.sharepoint.sidebar.events.Event;

	/// <summary>
	/// Populate bizcard content according to the creator object.
	/// </summary>
	public class BizcardEvent : Event
	{
		/// <summary>
		/// The data is passed to the base event untyped, so any object may travel with a bizcard
		/// event and listeners must check its type before casting.
		/// </summary>
		public BizcardEvent(BizcardEventType type, object data) : base(type, data)
		{
		}
	}

}
