namespace com.daltedor.utils
{
	/// <summary>
	/// A notice from the notification service, as NotificationUpdateService hands it out.
	/// </summary>
	public interface IObvaroNotification
	{
	}
}
