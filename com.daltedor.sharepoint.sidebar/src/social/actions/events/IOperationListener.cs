namespace com.daltedor.sharepoint.sidebar.social.actions.events
{
	/// <summary>
	/// Receives the events of a notifying operation.
	/// </summary>
	public interface IOperationListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
	}
}
