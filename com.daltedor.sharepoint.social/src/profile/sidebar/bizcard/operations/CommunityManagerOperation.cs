using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.events.bizcard.communities;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.social;
using Shell = org.eclipse.swt.widgets.Shell;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Messages = com.daltedor.sharepoint.social.profile.Messages;

	/// <summary>
	/// An operation of the social server's community manager on one community. A failure that
	/// shows the community's state to be other than thought (set in _errorTypeForRefresh) makes
	/// the manager tell its listeners, so they show the real state.
	/// </summary>
	public abstract class CommunityManagerOperation : SocialOperation
	{
		protected internal readonly IListEntry _communityEntry;

		protected internal CommunityManager _manager;

		protected internal FollowManager _followMgr;

		protected internal CommunityEventType _errorTypeForRefresh;

		private readonly Shell _shell;

		protected CommunityManagerOperation(string name, Shell shell, IListEntry communityEntry)
			: base(name)
		{
			_shell = shell;
			_communityEntry = communityEntry;
		}

		protected internal override Shell initShell()
		{
			return _shell;
		}

		/// <summary>Goes on only with a connected social server that has communities.</summary>
		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			UserProfilesCache cache = UserProfileHelper.getSocialServerCache();
			_manager = cache == null ? null : cache.getCommunityManager();
			if (_manager == null)
			{
				JUIUtil.openErrorMessageBox(Messages.OperationFailed, Messages.FailedToConnectToSocialServer, getShell());
				return false;
			}
			_followMgr = cache.getFollowManager();
			return true;
		}

		protected internal override void onUIError(System.Exception e)
		{
			base.onUIError(e);
			if (_errorTypeForRefresh != null)
			{
				_manager.fireEvent(_errorTypeForRefresh, _communityEntry);
			}
		}
	}
}
