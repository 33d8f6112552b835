/*
 * Replaces the user's status. The dialog opens with the previous status, run sends the new text
 * through updateStatus and shows it on the personal control, and the returned entry is kept for
 * the posted activity event.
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
	public class UpdateStatusOperation : PersonalControlOperation
	{
		/// <summary>
		/// Text passed in at construction; it is used only to prefill the dialog.
		/// </summary>
		private string _oldStatus;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static new void initializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UpdateStatusOperation(IMicroBloggerInfo microBloggerInfo, PersonalControl personalControl, string oldStatus)
			: base("UpdateStatusOperation", microBloggerInfo, personalControl)
		{
			_oldStatus = oldStatus;
		}

		protected internal override string getOldStatus()
		{
			return _oldStatus;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getFailureMessage()
		{
			return Messages.UpdateStatusOperation_Failed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			postResult = _manager.updateStatus(_message, _microBloggerInfo.getPostUri());
			// The control is updated after the server call, so if updateStatus throws, the old
			// status stays on screen.
			_control.setStatus(_message);
		}

		public override string getAttemptedMessage()
		{
			return "UpdateStatusOperation Attempted Message";
		}

		public override string getSucceededMessage()
		{
			return "UpdateStatusOperation Succeeded Message";
		}

		[HideFromJava]
		static UpdateStatusOperation()
		{
			PersonalControlOperation.initializeClass();
		}
	}
}
