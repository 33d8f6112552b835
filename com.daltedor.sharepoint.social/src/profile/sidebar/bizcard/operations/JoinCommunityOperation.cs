/*
 * Joins a community entry through the community manager. onUIStart fires ACTION_STARTED only after
 * the base check passes. run refuses the join when a required parent community has not been
 * joined, and a 403 web error is described as already being a member. On success a balloon tip is
 * shown on the sidebar that belongs to the shell.
 */
using System;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using SWT = org.eclipse.swt.SWT;
	using Display = org.eclipse.swt.widgets.Display;
	using Shell = org.eclipse.swt.widgets.Shell;
	using ContentLibraryException = com.daltedor.contentlibrary.ContentLibraryException;
	using ExceptionUtils = com.daltedor.utils.ExceptionUtils;
	using Messages = com.daltedor.sharepoint.social.profile.Messages;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using CommunityEventType = com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType;
	using OperationEventType = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType;
	using IListEntry = com.daltedor.social.IListEntry;

	public class JoinCommunityOperation : CommunityManagerOperation
	{
		public JoinCommunityOperation(string name, Shell shell, IListEntry communityEntry) : base(name, shell, communityEntry)
		{
		}

		public JoinCommunityOperation(Shell shell, IListEntry communityEntry) : this("JoinCommunityOperation", shell, communityEntry)
		{
		}

		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			base.fireEvent(OperationEventType.ACTION_STARTED);
			return true;
		}

		protected internal override string getErrorDetailsMessage(Exception e)
		{
			if (ExceptionUtils.isWebException(e) && ExceptionUtils.getStatusCode(e) == 403)
			{
				_errorTypeForRefresh = CommunityEventType.CommunityAlreadyContainsMember;
				return Messages.CommunityAlreadyContainsMember;
			}
			else
			{
				return base.getErrorDetailsMessage(e);
			}
		}

		protected internal override void run()
		{
			string parentUri = _communityEntry.getStringProperty("parentCommunityUri");
			// When the entry has a parentCommunityUri and isMember(entry, true) returns false, an
			// Exception carrying the localized must-join-parent text is thrown, so joinCommunity
			// is never reached.
			if (parentUri != null && !_manager.isMember(_communityEntry, true))
			{
				string msg = Messages.YouMustJoinParentCommunity;
				throw new Exception(msg);
			}
			_manager.joinCommunity(_communityEntry);
		}

		protected internal override string getFailureMessage()
		{
			return Messages.FailedToJoin;
		}

		public override string getAttemptedMessage()
		{
			return Messages.Joining;
		}

		public override string getSucceededMessage()
		{
			return Messages.Joined;
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(getShell());
			string message = Messages.JoinedDetail;
			bool isCommunityFollowed = _followMgr.isFollowed("com.daltedor.social.list.communities", _communityEntry.getStringProperty("uuid"));
			// The follow suggestion is added after a space only when the community's uuid is not
			// followed under the communities resource type.
			if (!isCommunityFollowed)
			{
				message += " " + Messages.SuggestToFollowCommunity;
			}
			sidebar.showBalloonTip(Messages.JoinedTitle, message, SWT.ICON_INFORMATION);
		}
	}

}
