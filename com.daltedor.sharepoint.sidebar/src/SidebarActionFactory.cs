using org.eclipse.jface.action;
using org.eclipse.ui;
using org.eclipse.ui.actions;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Makes the main window's menu actions for the sidebar's commands. Each one runs the handler
	/// the active sidebar view registered under the same id (ActionsManager.registerGlobalActions)
	/// and is enabled while that handler is; the workbench's own commands come from ActionFactory.
	/// </summary>
	public class SidebarActionFactory : ActionFactory
	{
		public static readonly ActionFactory UPLOAD = new SidebarActionFactory(ActionsManager.UPLOAD_ACTION_ID, SideBarMessages.Upload);
		public static readonly ActionFactory UPLOADNEWVERSION = new SidebarActionFactory(ActionsManager.UPLOAD_NEW_VERSION_ACTION_ID, SideBarMessages.UploadNewVersion);
		public static readonly ActionFactory SAVEAS = ActionFactory.SAVE_AS;
		public static new readonly ActionFactory DELETE = ActionFactory.DELETE;
		public static new readonly ActionFactory COPY = ActionFactory.COPY;
		public static new readonly ActionFactory CUT = ActionFactory.CUT;
		public static readonly ActionFactory COPY_LINK = new SidebarActionFactory(ActionsManager.COPY_LINK_ACTION_ID, SideBarMessages.CopyLink);
		public static new readonly ActionFactory PASTE = ActionFactory.PASTE;
		public static readonly ActionFactory OPEN_APPLICATION_PAGE = new SidebarActionFactory(ActionsManager.OPEN_APPLICATION_PAGE_ACTION_ID, SideBarMessages.MenuOpenApplicationPage);
		public static new readonly ActionFactory PROPERTIES = ActionFactory.PROPERTIES;
		public static readonly ActionFactory NAVIGATE_TO_PARENT = new SidebarActionFactory(ActionsManager.NAVIGATION2LOCATION_ID, SideBarMessages.GotoLocationMenuEntry);
		public static readonly ActionFactory OPEN_IN_BROWSER = new SidebarActionFactory(ActionsManager.OPEN_IN_BROWSER_ACTION_ID, SideBarMessages.MenuOpenInBrowser);
		public static readonly ActionFactory ADD_SITE_COLLECTIONS = new SidebarActionFactory(ActionsManager.ADD_SITE_COLLECTIONS_ACTION_ID, SideBarMessages.AddSiteCollectionsAction);
		public static new readonly ActionFactory BACK = ActionFactory.BACK;
		public static new readonly ActionFactory FORWARD = ActionFactory.FORWARD;
		public static new readonly ActionFactory REFRESH = ActionFactory.REFRESH;
		public static readonly ActionFactory CREATE_LISTVIEW = new SidebarActionFactory(ActionsManager.CREATE_VIEW_ACTION_ID, SideBarMessages.MenuSaveAsListView);

		private readonly string _text;

		private SidebarActionFactory(string id, string text) : base(id)
		{
			_text = text;
		}

		public override IWorkbenchAction create(IWorkbenchWindow window)
		{
			return new GlobalHandlerAction(getId(), _text, window);
		}

		/// <summary>
		/// Runs, and takes its enablement from, the active view's global handler with this id.
		/// </summary>
		internal class GlobalHandlerAction : Action, IWorkbenchAction
		{
			private IWorkbenchWindow _window;

			internal GlobalHandlerAction(string id, string text, IWorkbenchWindow window) : base(text)
			{
				setId(id);
				_window = window;
			}

			private IAction getHandler()
			{
				IWorkbenchPage page = _window == null ? null : _window.getActivePage();
				IWorkbenchPart part = page == null ? null : page.getActivePart();
				IViewSite site = part == null ? null : part.getSite() as IViewSite;
				return site == null ? null : site.getActionBars().getGlobalActionHandler(getId());
			}

			public override bool isEnabled()
			{
				IAction handler = getHandler();
				return handler != null && handler.isEnabled();
			}

			public override void runWithEvent(org.eclipse.swt.widgets.Event @event)
			{
				IAction handler = getHandler();
				if (handler != null && handler.isEnabled())
				{
					handler.runWithEvent(@event);
				}
			}

			public override void run()
			{
				runWithEvent(null);
			}

			public virtual void dispose()
			{
				_window = null;
			}
		}
	}
}
