namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	/// <summary>
	/// Hears the MessageEvents of the mail listener: contacts collected from messages and the end
	/// of collecting.
	/// </summary>
	public interface IMessageListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		void handleEvent(MessageEvent e);
	}
}
