/*
 * Shuts the application down at most once. The first call to shutdown sets a flag under the class
 * lock, and later calls return without doing anything. The first call then runs a runnable
 * synchronously on the UI thread. That runnable records the thread's id, closes the workbench and
 * any windows still open, and then either stops registered plugins or exits the process.
 * Afterwards, if the default display is not disposed, a zero message is posted to the recorded
 * thread.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable 1717

namespace com.daltedor.common
{
	
	public class ProcessUtils : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.logging.Logger Log;
		
		/// <summary>
		/// Set only in signalShutDown and never cleared.
		/// </summary>
		internal static bool _shuttingDown;
		
		[SpecialName]
		private static ikvm.@internal.CallerID callerId;
		
		static ProcessUtils()
		{
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ProcessUtils>.Value.getName(), getCallerId());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessUtils()
		{
			return;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.lang.Boolean isShuttingDown()
		{
			return java.lang.Boolean.valueOf(ProcessUtils._shuttingDown);
		}
		
		/// <summary>
		/// Returns true if shutdown was already signalled. Returns false only to the one caller
		/// that sets the flag, because the test and the set happen under the same class lock.
		/// </summary>
		private static bool signalShutDown()
		{
			bool result;
			lock (ikvm.@internal.ClassLiteral<ProcessUtils>.Value)
			{
				if (ProcessUtils._shuttingDown)
				{
					return true;
				}
				ProcessUtils._shuttingDown = true;
				result = false;
			}
			return result;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void shutdown()
		{
			if (ProcessUtils.signalShutDown())
			{
			}
			else
			{
				// This one-element array carries back the id of the UI thread. It is read only
				// after syncExec returns.
				int[] array = new int[1];
				JUIUtil.syncExec(new ProcessUtils.ShutdownRunnable(ProcessUtils.Log, array));
				if (!((org.eclipse.swt.graphics.Device) org.eclipse.swt.widgets.Display.getDefault()).isDisposed())
				{
					// The message goes to the thread id that the runnable stored in array[0].
					org.eclipse.swt.@internal.win32.OS.PostThreadMessage(array[0], 0, 0L, 0L);
				}
			}
		}

		#region Methodspecs

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void triggerClassInit()
		{
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static java.util.logging.Logger getLog()
		{
			return Log;
		}

		internal static ikvm.@internal.CallerID getCallerId()
		{
			// The callerId is created lazily without a lock.
			if ((object) callerId == null)
			{
				callerId = new ProcessUtils.ProcessUtilsCallerId();
			}
			return callerId;
		}

		#endregion

		#region Constructors

		private sealed class ProcessUtilsCallerId : ikvm.@internal.CallerID
		{
			internal ProcessUtilsCallerId()
			{
			}
		}

		#endregion
		
		#region Nested Types
		
		[SpecialName]
		internal class ShutdownRunnable : SRunnable
		{
			[Throws(new string[]
								{
									"java.lang.Throwable"
								}), MethodImpl(MethodImplOptions.NoInlining)]
			public override void unsafeRun()
			{
				// The thread id is stored first, before any of the closing steps run.
				this.threadId[0] = org.eclipse.swt.@internal.win32.OS.GetCurrentThreadId();
				org.eclipse.ui.IWorkbench workbench = org.eclipse.ui.PlatformUI.getWorkbench();
				if (workbench.getActiveWorkbenchWindow() != null)
				{
					workbench.getActiveWorkbenchWindow().setActivePage((org.eclipse.ui.IWorkbenchPage) null);
				}
				bool closed = workbench.close();
				ProcessUtils.getLog().log(java.util.logging.Level.INFO, new java.lang.StringBuilder("closing workbench : ").append(closed).toString());
				org.eclipse.ui.IWorkbenchWindow[] WorkbenchWindows;
				int count = (WorkbenchWindows = workbench.getWorkbenchWindows()).Length;
				for (int i = 0; i < count; i++)
				{
					org.eclipse.ui.IWorkbenchWindow workbenchWindow = WorkbenchWindows[i];
					// An exception from one window is swallowed, so the remaining windows are
					// still closed.
					try
					{
						if (!((org.eclipse.swt.widgets.Widget) workbenchWindow.getShell()).isDisposed())
						{
							workbenchWindow.close();
						}
					}
					catch (System.Exception)
					{
					}
				}
				// In embedded mode only the plugins are stopped. Otherwise the process exits with
				// 0, but only if the workbench is not already closing.
				if (JUIUtil.EMBEDDED_WINDOW)
				{
					Activator.stopRegisteredPlugins();
				}
				else
				{
					if (!org.eclipse.ui.PlatformUI.getWorkbench().isClosing())
					{
						java.lang.System.exit(0);
					}
				}
			}
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private int[] threadId;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ShutdownRunnable(java.util.logging.Logger x0, int[] x1)
				: base(x0)
			{
				// The runnable shares this array with shutdown, which reads element 0.
				this.threadId = x1;
				return;
			}
		}
		
		#endregion
	}
}
