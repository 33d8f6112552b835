namespace Daltedor.Harmony.AddIn
{
	public interface OnSendEventListener
	{
		/// <summary>
		/// Called when sending of the item starts, before interception.
		/// </summary>
		void OnStart(IOutlookItem item);

		//intercepted in general
		void OnSendIntercepted(IOutlookItem item);

		//after user decided (cancelled/ok)
		void OnEnd(IOutlookItem item, bool isCanceled);
	}

}
