/*
 * Posts the dialog text to a community through the manager's updateStatus, using the post URI from
 * the microblogger info. Web errors are turned into community-specific messages.
 */
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.utils;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;


namespace com.daltedor.sharepoint.sidebar.operations.microblogger
{
	public class PostToCommunityOperation : PostEntryOperation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static new void initializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PostToCommunityOperation(IMicroBloggerInfo microBloggerInfo, PersonalControl personalControl, string communityId)
			: base(microBloggerInfo, personalControl, communityId)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getErrorDetailsMessage(System.Exception e)
		{
			// Non-web exceptions, and web statuses other than 500, 403 and 404, fall through to
			// the inherited message.
			if (ExceptionUtils.isWebException(e))
			{
				if (ExceptionUtils.getStatusCode(e) == 500)
				{
					return Messages.PostToCommunityOperation_FailureReason;
				}
				if (ExceptionUtils.getStatusCode(e) == 403 || ExceptionUtils.getStatusCode(e) == 404)
				{
					return Messages.PostToCommunityOperation_ServiceUnavailable;
				}
			}
			return base.getErrorDetailsMessage(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getFailureMessage()
		{
			return Messages.WriteMessageOperation_Failed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// The return value is not stored, so postResult keeps its prior value, null by
			// default, for the posted event.
			_manager.updateStatus(_message, _microBloggerInfo.getPostUri());
		}

		[HideFromJava]
		static PostToCommunityOperation()
		{
			PostEntryOperation.initializeClass();
		}
	}
}
