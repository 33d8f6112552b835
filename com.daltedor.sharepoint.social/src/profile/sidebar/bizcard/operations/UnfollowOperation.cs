/*
 * Stops following a resource, given by type and ID, through the follow manager and supplies the
 * stop-following texts. Unlike FollowOperation, it uses the base error details for every failure,
 * and its success text is the generic removed message.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Display = org.eclipse.swt.widgets.Display;
	using Shell = org.eclipse.swt.widgets.Shell;
	using Messages = com.daltedor.sharepoint.social.profile.Messages;

	public class UnfollowOperation : FollowManagerOperation
	{
		public UnfollowOperation(Shell shell, string resourceType, string resourceId) : base("UnfollowOperation", shell, resourceType, resourceId)
		{
		}

		protected internal override void run()
		{
			_manager.unfollow(_resourceType, _resourceId);
		}

		protected internal override string getFailureMessage()
		{
			return Messages.FailedToStopFollowing;
		}

		public override string getAttemptedMessage()
		{
			return Messages.StopFollowingAttempt;
		}

		public override string getSucceededMessage()
		{
			return Messages.Removed;
		}
	}

}
