/*
 * Sends the dialog text as a message to one user, whose id the constructor passes on as the entity
 * id. Failures are reported with the write-message text.
 */
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.social;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;


namespace com.daltedor.sharepoint.sidebar.operations.microblogger
{
	public class WriteMessageOperation : PostEntryOperation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static new void initializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WriteMessageOperation(IMicroBloggerInfo microBloggerInfo, PersonalControl personalControl, string userId)
			: base(microBloggerInfo, personalControl, userId)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getFailureMessage()
		{
			return Messages.WriteMessageOperation_Failed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// The manager's return value is discarded, so postResult is not set here.
			_manager.writeMessage(_message, _entityId);
		}

		[HideFromJava]
		static WriteMessageOperation()
		{
			PostEntryOperation.initializeClass();
		}
	}
}
