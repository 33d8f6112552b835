/*
 * Abstract base for sidebar operations that supply an attempted and a succeeded message, report an
 * error by the message of its cause when one exists, and fire an operation event once UI success
 * handling has run.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.social.actions.events;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.annotation;
using java.util;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract class SocialOperation : NotifyingOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			140,
			98,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SocialOperation(string name) : base(name)
		{
		}

		public abstract string getAttemptedMessage();

		public abstract string getSucceededMessage();

		[LineNumberTable(new byte[]
		{
			159,
			139,
			130,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getErrorDetailsMessage(System.Exception e)
		{
			// Prefers the cause's message, so an exception that wraps another shows the inner
			// reason; with no cause, the exception's own message is used.
			System.Exception cause = Throwable.instancehelper_getCause(e);
			if (cause == null)
			{
				return Throwable.instancehelper_getMessage(e);
			}
			return Throwable.instancehelper_getMessage(cause);
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			103,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUISuccess()
		{
			// Base success handling runs first, and the event is fired only after it returns.
			base.onUISuccess();
			fireEvent(OperationEventType.ivq);
		}
	}
}
