/*
 * Sends a membership request for a community entry, using text the user types into a dialog.
 * onUIStart has to succeed before run, because it stores the text that run passes to
 * requestMembership.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Window = org.eclipse.jface.window.Window;
	using Point = org.eclipse.swt.graphics.Point;
	using Control = org.eclipse.swt.widgets.Control;
	using Shell = org.eclipse.swt.widgets.Shell;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using AtomManager = com.daltedor.contentlibrary.feed.AtomManager;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using RequestMembershipDialog = com.daltedor.sharepoint.sidebar.dialogs.RequestMembershipDialog;
	using UserProfilesCache = com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using Messages = com.daltedor.sharepoint.social.profile.Messages;
	using OperationEventType = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType;
	using IListEntry = com.daltedor.social.IListEntry;

	public class RequestMembershipOperation : CommunityManagerOperation
	{
		private Control _parent;
		/// <summary>
		/// Set only in onUIStart when the dialog is confirmed; until then it keeps its default
		/// value.
		/// </summary>
		private string _requestText;

		public RequestMembershipOperation(Shell shell, IListEntry communityEntry, Control parent) : base("RequestMembershipOperation", shell, communityEntry)
		{
			this._parent = parent;
		}

		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			UserProfilesCache cache = UserProfileHelper.getSocialServerCache();
			// Without a social server cache an error box is shown, and onUIStart returns false
			// before any dialog opens.
			if (cache == null)
			{
				JUIUtil.openErrorMessageBox(Messages.OperationFailed, Messages.FailedToConnectToSocialServer, getShell());
				return false;
			}
			Shell shell = getShell();
			SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(shell);
			// The dialog is placed 25 pixels below the parent control's top-left corner in display
			// coordinates. For example, a control at display point (100, 200) gives (100, 225).
			Point point = _parent.toDisplay(0, 0);
			point.y += 25;
			RequestMembershipDialog dlg = new RequestMembershipDialog(shell, point, _communityEntry.getStringProperty(AtomManager.Title));
			// Only OK stores the text and fires ACTION_STARTED; any other dialog result returns
			// false without changing _requestText.
			if (dlg.open() == Window.OK)
			{
				_requestText = dlg.getText();
				fireEvent(OperationEventType.ACTION_STARTED);
				return true;
			}
			return false;
		}

		protected internal override void run()
		{
			_manager.requestMembership(_communityEntry, _requestText);
		}

		protected internal override string getFailureMessage()
		{
			return Messages.FailedToSendRequest;
		}

		public override string getAttemptedMessage()
		{
			return Messages.SendingRequest;
		}

		public override string getSucceededMessage()
		{
			return Messages.Sent;
		}
	}

}
