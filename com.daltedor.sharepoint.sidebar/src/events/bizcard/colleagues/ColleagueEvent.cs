namespace com.daltedor.sharepoint.sidebar.events.bizcard.colleagues
{
	using System.Runtime.CompilerServices;

	using UserProperties = com.daltedor.contentlibrary.UserProperties;
	using Event = com.daltedor.sharepoint.sidebar.events.Event;

	/// <summary>
	/// Add or remove a colleague from the current sidebar
	/// </summary>
	public class ColleagueEvent : Event
	{
		public ColleagueEvent(ColleagueEventType type, UserProperties data) : base(type, data)
		{
		}

		/// <summary>An IsStatusActive event: the flag is carried as a java.lang.Boolean, as isStatusActive reads it.</summary>
		public ColleagueEvent(ColleagueEventType type, bool statusActive) : base(type, java.lang.Boolean.valueOf(statusActive))
		{
		}

		/// <returns> colleague - the colleague carried by this event, or null </returns>
		public virtual UserProperties getColleague()
		{
			// The constructor only accepts UserProperties, but IsStatusActive events may carry
			// other data, so the type is checked and null is returned for anything else.
			if (getData() is UserProperties)
			{
				return (UserProperties)getData();
			}
			return null;
		}

		public virtual bool isStatusActive()
		{
			// Reference comparison against the shared constant is enough, since each event type
			// exists exactly once.
			if (getType() == (object)ColleagueEventType.IsStatusActive)
			{
				// Only IsStatusActive events are read as a boolean flag; a null or non-Boolean
				// payload on such an event throws here rather than returning false.
				return ((java.lang.Boolean)getData()).booleanValue();
			}
			return false;
		}
	}

}
