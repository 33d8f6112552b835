namespace com.daltedor.sharepoint.sidebar.tabs
{
	/// <summary>
	/// Receives the commands of the topics (Collage) page that the collage tab does not handle
	/// itself.
	/// </summary>
	public interface ICollageEventHandler
	{
		void onHandshakeDone(string status);

		void onLogout();

		void onSearchTopic(string tag);

		void onFavoriteSyncResponse(string favId, string state);

		void onMailCreate(string subject, string body);

		void onErrorReport(string subject, string body);

		void onMailOpen(string entryId);

		void onOpenUrl(string url);

		bool onOpenDocument(string url);

		void onSaveToSharePoint(string transactionId, string mailEntryId, string locationUrl, string topics, string column);

		public abstract class CollageEventHandlerAdapter : java.lang.Object, ICollageEventHandler
		{
			public virtual void onHandshakeDone(string status)
			{
			}

			public virtual void onLogout()
			{
			}

			public virtual void onSearchTopic(string tag)
			{
			}

			public virtual void onFavoriteSyncResponse(string favId, string state)
			{
			}

			public virtual void onMailCreate(string subject, string body)
			{
			}

			public virtual void onErrorReport(string subject, string body)
			{
			}

			public virtual void onMailOpen(string entryId)
			{
			}

			public virtual void onOpenUrl(string url)
			{
			}

			public virtual bool onOpenDocument(string url)
			{
				return false;
			}

			public virtual void onSaveToSharePoint(string transactionId, string mailEntryId, string locationUrl, string topics, string column)
			{
			}
		}
	}
}
