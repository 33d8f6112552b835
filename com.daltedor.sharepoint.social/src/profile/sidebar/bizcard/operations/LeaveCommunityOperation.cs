/*
 * Leaves a community through the community manager once the user confirms a warning dialog on the
 * stored shell. Error details are checked in a fixed order: any cause message first, then a
 * ContentLibraryException with Forbidden, whose wording depends on the owner count, then a 403 web
 * error, then the base text. On success a balloon tip with the left title and detail is shown on
 * the sidebar that belongs to the shell.
 */
using System;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using SWT = org.eclipse.swt.SWT;
	using Display = org.eclipse.swt.widgets.Display;
	using Shell = org.eclipse.swt.widgets.Shell;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using ContentLibraryError = com.daltedor.contentlibrary.ContentLibraryError;
	using ContentLibraryException = com.daltedor.contentlibrary.ContentLibraryException;
	using ExceptionUtils = com.daltedor.utils.ExceptionUtils;
	using Messages = com.daltedor.sharepoint.social.profile.Messages;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using CommunityEventType = com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType;
	using OperationEventType = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType;
	using IListEntry = com.daltedor.social.IListEntry;

	public class LeaveCommunityOperation : CommunityManagerOperation
	{
		/// <summary>
		/// Kept so that the confirmation dialog in onUIStart opens on the shell given to the
		/// constructor.
		/// </summary>
		private Shell _shell;

		public LeaveCommunityOperation(Shell shell, IListEntry communityEntry) : base("LeaveCommunityOperation", shell, communityEntry)
		{
			this._shell = shell;
		}

		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			// A question with OK (button 0) and Cancel; Cancel or closing the dialog stops the leave.
			int res = JUIUtil.showMessageDialog(_shell, Messages.BeforeLeavingWarningTitle, null, Messages.BeforeLeavingWarning, org.eclipse.jface.dialogs.MessageDialog.QUESTION, new string[] { org.eclipse.jface.dialogs.IDialogConstants.OK_LABEL, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL }, null, 0, 1);
			if (res != 0)
			{
				return false;
			}
			base.fireEvent(OperationEventType.ACTION_STARTED);
			return true;
		}

		protected internal override string getErrorDetailsMessage(Exception e)
		{
			// A non-empty message from getCauseErrorMessage takes priority over every later check.
			// It is returned unchanged, and the already-contains-member event type is recorded.
			string msg = getCauseErrorMessage(e);
			if (JTextUtil.notEmpty(msg))
			{
				_errorTypeForRefresh = CommunityEventType.CommunityAlreadyContainsMember;
				return msg;
			}
			if (e is ContentLibraryException)
			{
				ContentLibraryException clException = (ContentLibraryException) e;
				if (clException.getErrorCode() == ContentLibraryError.Forbidden)
				{
					// The owners are fetched again from the manager while the error is being
					// described. With zero or one owner (for example a length of 1) the last-owner
					// text is returned; with two or more the parent-owners text is returned.
					IListEntry[] owners = _manager.getOwners(_communityEntry);
					if (owners.Length <= 1)
					{
						return Messages.LastOwnerMayNotLeave;
					}
					else
					{
						return Messages.ParentOwnersMustRemainSoInSub;
					}
				}
			}
			// Reached only when none of the earlier checks returned. A 403 web error here records
			// the no-longer-contains-member event type.
			if (ExceptionUtils.isWebException(e) && ExceptionUtils.getStatusCode(e) == 403)
			{
				_errorTypeForRefresh = CommunityEventType.CommunityNoLongerContainsMember;
				return Messages.CommunityNoLongerContainsMember;
			}
			return base.getErrorDetailsMessage(e);
		}

		protected internal override void run()
		{
			_manager.leaveCommunity(_communityEntry);
		}

		protected internal override string getFailureMessage()
		{
			return Messages.FailedToLeave;
		}

		public override string getAttemptedMessage()
		{
			return Messages.Leaving;
		}

		public override string getSucceededMessage()
		{
			return Messages.Left;
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(getShell());
			sidebar.showBalloonTip(Messages.LeftTitle, Messages.LeftDetail, SWT.ICON_INFORMATION);
		}
	}

}
