/*
 * Callback that receives the TrackableAction passed to onRun.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.actions
{
	public interface TrackableActionInvoked
	{
		void onRun(TrackableAction action);
	}
}
