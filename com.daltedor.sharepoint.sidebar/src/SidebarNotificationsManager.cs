using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.hooks;
using com.daltedor.sharepoint.sidebar.model;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Offers the sidebar's one-time notifications (the hooks, such as the invitation to the
	/// topics tab) once the sidebar has navigated successfully for the first time: the first hook
	/// that wants to be shown runs, on the UI thread.
	/// </summary>
	public class SidebarNotificationsManager : SidebarModelChangedListener.Adapter
	{
		private readonly SideBarViewPart _sidebar;

		private readonly ISidebarHook[] _hooks;

		private bool _done;

		public SidebarNotificationsManager(SideBarViewPart sidebar)
		{
			_sidebar = sidebar;
			_hooks = new ISidebarHook[] { new CollageNotification(sidebar) };
			sidebar.getModel().addListener(ListenerInvoker.UIASyncInvoke, this);
		}

		public override void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
		{
			if (_done || newCtx.isNavigationFailed() || _sidebar.isDisposed())
			{
				return;
			}
			_done = true;
			_sidebar.getModel().removeListener(this);
			foreach (ISidebarHook hook in _hooks)
			{
				if (hook.shouldDisplay())
				{
					hook.runHook();
					return;
				}
			}
		}
	}
}
