/*
 * Refreshes the sidebar's navigation content at a chosen refresh level, and can also be offered as
 * a context-menu action. The constructor works out an operation type from the level and the
 * current view. onUIStart runs the base checks and then, for KEEP_SELECTION_WITH_DEFAULT_QUERY,
 * reloads content types and requests K2 workflows again. run performs the refresh with the
 * operation's progress monitor. For that same level, onGetNextOperation chains a social-server
 * sync after the refresh.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using actions = com.daltedor.sharepoint.sidebar.actions;
	using ActionInformation = com.daltedor.sharepoint.sidebar.actions.ActionInformation;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using OperationBase = com.daltedor.common.OperationBase;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
	using K2Configuration = com.daltedor.configurations.K2Configuration;
	using ContextMenuAction = com.daltedor.sharepoint.sidebar.actions.ContextMenuAction;
	using BaseNavigateOperation = com.daltedor.sharepoint.sidebar.operations.navigation.BaseNavigateOperation;
	using INavigationData = com.daltedor.sharepoint.sidebar.model.INavigationData;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using K2ClientAPI = com.daltedor.sharepoint.services.K2ClientAPI;
	using IListEntry = com.daltedor.social.IListEntry;
	using SWT = org.eclipse.swt.SWT;
	using Shell = org.eclipse.swt.widgets.Shell;

	[actions.ActionInformationAttribute(name = ActionInformation.ActionNames.__Enum.RefreshItem, type = ActionInformation.ActionType.__Enum.Read)] public class RefreshOperation : BaseNavigateOperation, OperationMenuAction.ContextMenuOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void prepare()
		{
		}

		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		private RefreshLevel _refreshLevel;
		/// <summary>
		/// The operation type is computed from the constructor arguments before the level is
		/// stored, because getOperationType is static and cannot read the field.
		/// </summary>
		public RefreshOperation(SideBarViewPart sidebar, RefreshLevel refreshLevel) : base(SideBarMessages.RefreshingView, sidebar, getOperationType(sidebar, refreshLevel))
		{
			this._refreshLevel = refreshLevel;
		}
		public virtual ContextMenuAction createAction()
		{
			// The menu action tracks the sidebar's base location as it stands when the action is
			// created.
			return (new OperationMenuAction(this, "connect", SideBarMessages.MenuRefresh)).trackItem(this._sidebar.getNavigationContent().getBaseLocation());
		}
		/// <summary>
		/// Returns 4 only when all of these hold: the level is KEEP_SELECTION_WITH_DEFAULT_QUERY, a
		/// library is open, and the current view's query differs from the base view's. For example,
		/// an open library with no view selected, or with a view whose query matches the base view,
		/// gives 0.
		/// </summary>
		private static int getOperationType(SideBarViewPart sidebar, RefreshLevel refreshLevel)
		{
			if (!refreshLevel.Equals(RefreshLevel.KEEP_SELECTION_WITH_DEFAULT_QUERY))
			{
				return 0;
			}
			INavigationData data = sidebar.getNavigationContent().getNavigationData();
			if (data.getLibrary() == null)
			{
				return 0;
			}
			if ((data.getView() == null) || data.getView().hasSameQuery(data.getBaseView(), false))
			{
				return 0;
			}
			return 4;
		}
		private void clearK2Cache(ViewItem currentLocation)
		{
			// Acts only when K2 integration is switched on and the location has a non-empty
			// library id. The returned workflows are discarded, so only the call's side effects
			// count.
			if (((BaseConfigurationElement) K2Configuration.K2Integration).isTrue() && (currentLocation != null) && JTextUtil.notEmpty(currentLocation.getLibraryId()))
			{
				K2ClientAPI.Instance.getWorkflows(currentLocation.getSiteUrl(), currentLocation.getLibraryId(), true);
			}
		}
		public virtual bool isEnabled()
		{
			return true;
		}
		protected internal override bool allowDisposedSidebar()
		{
			// Explorer sidebars return false; every other sidebar returns true.
			return !this._sidebar.isExplorer();
		}
		protected internal override void onUIError(System.Exception e)
		{
			this._sidebar.showError(e, e.Message);
			// Runs after the error has been shown, using the navigation content's site
			// configuration and the dialogs shell.
			SiteHelper.editProvisionedSiteIfNeeded(this.getNavigationContent().getSiteConfiguration(), this.getDialogsShell());
		}
		protected internal override bool onUIStart()
		{
			// If the base start check fails, content types are not reloaded and the operation does
			// not go on.
			if (!base.onUIStart())
			{
				return false;
			}
			if (this._refreshLevel == RefreshLevel.KEEP_SELECTION_WITH_DEFAULT_QUERY)
			{
				this._sidebar.initContentTypes();
				this.clearK2Cache(this._sidebar.getCurrentLocation());
			}
			return true;
		}
		protected internal override void run()
		{
			base.run();
			this.getNavigationContent().refresh(this._refreshLevel, base.getMonitor());
		}
		protected internal override OperationBase onGetNextOperation()
		{
			// Only KEEP_SELECTION_WITH_DEFAULT_QUERY is followed by a social-server sync. Other
			// levels defer to the base class's choice.
			if (this._refreshLevel == RefreshLevel.KEEP_SELECTION_WITH_DEFAULT_QUERY)
			{
				return new SyncWithSocialServerOperation(SyncWithSocialServerOperation.Refresh, true);
			}
			return base.onGetNextOperation();
		}
	}
}
