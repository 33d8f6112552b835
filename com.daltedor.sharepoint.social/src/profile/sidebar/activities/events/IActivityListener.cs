namespace com.daltedor.sharepoint.social.profile.sidebar.activities.events
{
	/// <summary>
	/// Hears the ActivityEvents of an activity manager (a fetch of activities ended, with or
	/// without errors).
	/// </summary>
	public interface IActivityListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		void handleEvent(ActivityEvent e);
	}
}
