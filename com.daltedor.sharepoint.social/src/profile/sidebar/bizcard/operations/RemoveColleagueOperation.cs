/*
 * Abstract base for removing a colleague from the profile card's user after a confirmation.
 * Subclasses supply the confirmation title and a message format, which is filled with the card
 * user's display name. Once the base check passes and the user answers Yes, ACTION_STARTED is
 * fired. run then asks the manager to remove the stored colleague for the card user's name, with
 * false as the last argument.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using SWT = org.eclipse.swt.SWT;
	using Shell = org.eclipse.swt.widgets.Shell;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using UserProperties = com.daltedor.contentlibrary.UserProperties;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using BaseProfileCard = com.daltedor.sharepoint.sidebar.controls.BaseProfileCard;
	using Messages = com.daltedor.sharepoint.social.profile.Messages;
	using OperationEventType = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType;

	public abstract class RemoveColleagueOperation : ColleagueOperation
	{
		private UserProperties colleague;

		public RemoveColleagueOperation(BaseProfileCard profileCard, UserProperties colleague, Shell shell) : base("RemoveColleagueOperation", profileCard, shell)
		{
			this.colleague = colleague;
		}

		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(getShell());
			string title = getConfirmMessageBoxTitle();
			string messageFormat = getConfirmMessageBoxMessageFormat();
			// The question box opens on the sidebar's dialogs shell. Any answer other than SWT.YES
			// returns false before ACTION_STARTED is fired.
			if (SWT.YES != JUIUtil.openQuestionMessageBox(title, JTextUtil.format(messageFormat, new object[] { _profileCard.getUserInfo().getDisplayName() }), sidebar.getDialogsShell()))
			{
				return false;
			}
			fireEvent(OperationEventType.ACTION_STARTED);
			return true;
		}

		protected internal override void run()
		{
			_manager.removeColleague(_profileCard.getUserInfo().getUserName(), colleague, false);
		}

		public abstract string getConfirmMessageBoxTitle();

		public abstract string getConfirmMessageBoxMessageFormat();

		protected internal override string getFailureMessage()
		{
			// The inherited _useFollowNotation flag switches the failure, attempt and success
			// texts from the colleague wording to the follow wording.
			return !_useFollowNotation ? Messages.RemoveColleagueFailed : Messages.FailedToStopFollowing;
		}

		public override string getAttemptedMessage()
		{
			return !_useFollowNotation ? Messages.Removing : Messages.StopFollowingAttempt;
		}

		public override string getSucceededMessage()
		{
			return !_useFollowNotation ? Messages.Removed : Messages.StoppedFollowing;
		}
	}

}
