using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using Shell = org.eclipse.swt.widgets.Shell;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Messages = com.daltedor.sharepoint.social.profile.Messages;

	/// <summary>
	/// An operation of the social server's follow manager on one resource (a person, a
	/// community...), given by its type and id.
	/// </summary>
	public abstract class FollowManagerOperation : SocialOperation
	{
		protected internal FollowManager _manager;

		protected internal readonly string _resourceType;

		protected internal readonly string _resourceId;

		private readonly Shell _shell;

		protected FollowManagerOperation(string name, Shell shell, string resourceType, string resourceId)
			: base(name)
		{
			_shell = shell;
			_resourceType = resourceType;
			_resourceId = resourceId;
		}

		protected internal override Shell initShell()
		{
			return _shell;
		}

		/// <summary>Goes on only with a connected social server that can follow.</summary>
		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			UserProfilesCache cache = UserProfileHelper.getSocialServerCache();
			_manager = cache == null ? null : cache.getFollowManager();
			if (_manager == null)
			{
				JUIUtil.openErrorMessageBox(Messages.OperationFailed, Messages.FailedToConnectToSocialServer, getShell());
				return false;
			}
			return true;
		}
	}
}
