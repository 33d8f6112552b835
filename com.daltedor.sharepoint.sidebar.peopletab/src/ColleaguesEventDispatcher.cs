using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.bizcard;

namespace com.daltedor.sharepoint.sidebar.peopletab
{
	/// <summary>
	/// Global service that passes business-card events raised in one colleagues view to the
	/// listeners of every other view.
	/// </summary>
	public class ColleaguesEventDispatcher : EventDispatcher
	{
		public virtual void onBizcardEvent(BizcardEvent be)
		{
			fireEvent(be);
		}
	}
}
