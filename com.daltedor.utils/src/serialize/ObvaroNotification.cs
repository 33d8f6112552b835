namespace com.daltedor.utils.serialize
{
	/// <summary>
	/// One entry of the notification service's "notifications" array.
	/// </summary>
	public class ObvaroNotification : IObvaroNotification
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public string ProductVersionLow { get; set; }
		public string ProductVersionHigh { get; set; }
		public string Content { get; set; }
		public MessageType Type { get; set; }
		public string Url { get; set; }
		public string Language { get; set; }
		public BooleanTriState IsFree { get; set; }
	}
}
