/*
 * Follows a resource, given by type and ID, through the follow manager, and supplies the texts
 * shown while the attempt runs and when it succeeds or fails.
 */
using System;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Display = org.eclipse.swt.widgets.Display;
	using Shell = org.eclipse.swt.widgets.Shell;
	using ExceptionUtils = com.daltedor.utils.ExceptionUtils;
	using Messages = com.daltedor.sharepoint.social.profile.Messages;

	public class FollowOperation : FollowManagerOperation
	{
		public FollowOperation(Shell shell, string resourceType, string resourceId) : base("FollowOperation", shell, resourceType, resourceId)
		{
		}

		protected internal override string getErrorDetailsMessage(Exception e)
		{
			// An HTTP 503 web error is reported as the resource no longer existing. The
			// communities resource type gets the community wording and any other type gets the
			// generic wording. Every other error falls back to the base details.
			if (ExceptionUtils.isWebException(e) && ExceptionUtils.getStatusCode(e) == 503)
			{
				if ("com.daltedor.social.list.communities".Equals(_resourceType))
				{
					return Messages.CommunityNoLongerExists;
				}
				else
				{
					return Messages.ResourceNoLongerExists;
				}
			}
			else
			{
				return base.getErrorDetailsMessage(e);
			}
		}

		protected internal override void run()
		{
			_manager.follow(_resourceType, _resourceId);
		}

		protected internal override string getFailureMessage()
		{
			return Messages.FailedToFollow;
		}

		public override string getAttemptedMessage()
		{
			return Messages.Following;
		}

		public override string getSucceededMessage()
		{
			return Messages.Added;
		}
	}

}
