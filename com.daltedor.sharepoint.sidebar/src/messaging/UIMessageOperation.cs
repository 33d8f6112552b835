/*
 * Base for message operations whose main work goes through JUIUtil.syncExec. run first calls the
 * base run, then the onBeforeRunInUII hook on the calling thread. It then wraps the operation in a
 * RunInUIRunnable and hands it to JUIUtil.syncExec, and the runnable's unsafeRun calls the
 * subclass's runInUI.
 */
namespace com.daltedor.sharepoint.sidebar.messaging
{
	using System.Runtime.CompilerServices;
	using com.daltedor.common;
	using com.daltedor.sharepoint.sidebar;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using ikvm.@internal;
	using java.@lang;
	using java.util.logging;

	public abstract class UIMessageOperation : MessageOperation
	{
		[LineNumberTable(new byte[]
		{
			159, 139, 135, 26
		})]
		static UIMessageOperation()
		{
			MessageOperation.ClassInit();
			Log = Logger.getLogger(ClassLiteral<UIMessageOperation>.Value.getName(), getCallerId());
		}

		/// <summary>
		/// Passes 0 as the base constructor's fourth argument; sidebar, message and paramsNum go
		/// through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 138, 130, 109
		})]
		public UIMessageOperation(SideBarViewPart sidebar, IMessage message, int paramsNum)
			: base(sidebar, message, paramsNum, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 137, 162, 103, 103, 147
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			// The order matters: the base run and the hook both finish before the runnable is
			// handed over, so runInUI can rely on anything they set.
			base.run();
			onBeforeRunInUII();
			JUIUtil.syncExec(new UIMessageOperation.RunInUIRunnable(this, Log));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void classInit()
		{
		}

		/// <summary>
		/// An empty hook for subclasses to override. It runs on the thread that called run, not
		/// through syncExec.
		/// </summary>
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(29)]
		protected internal virtual void onBeforeRunInUII()
		{
		}

		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal abstract void runInUI();

		/// <summary>
		/// Creates one OperationCallerID on first use; the static constructor uses it to get the
		/// logger.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (UIMessageOperation.callerId == null)
			{
				UIMessageOperation.callerId = new UIMessageOperation.OperationCallerID();
			}
			return UIMessageOperation.callerId;
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static CallerID callerId;

		[EnclosingMethod(null, "run", "()V")]
		internal class RunInUIRunnable : SRunnable
		{
			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 88
			})]
			internal RunInUIRunnable(UIMessageOperation uimo, Logger logger)
				: base(logger)
			{
				this.operation = uimo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "java.lang.Throwable" })]
			[LineNumberTable(26)]
			public override void unsafeRun()
			{
				this.operation.runInUI();
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal UIMessageOperation operation;
		}

		private sealed class OperationCallerID : CallerID
		{
		}
	}
}
