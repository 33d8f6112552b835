/*
 * Opens the workbench help system when a command runs. execute finds the active workbench window
 * and passes a HelpRunnable to BusyIndicator, which shows a busy cursor while the runnable asks
 * for help. The handler keeps no state and always reports itself enabled and handled.
 */
namespace com.daltedor.sharepoint.sidebar
{
	using IKVM.Attributes;
	using org.eclipse.core.commands;
	using org.eclipse.swt.custom;
	using org.eclipse.ui;
	using System.Runtime.CompilerServices;

	public class HelpHandler : object, IHandler
	{
		/// <summary>
		/// Keeps the window that execute chose, so run asks that window's workbench for its help
		/// system.
		/// </summary>
		internal class HelpRunnable : object, java.lang.Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal HelpHandler handler;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private IWorkbenchWindow window;

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 93 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal HelpRunnable(HelpHandler helpHandler, IWorkbenchWindow workbenchWindow)
			{
				handler = helpHandler;
				window = workbenchWindow;
			}

			[LineNumberTable(new byte[] { 159, 134, 66, 120 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				window.getWorkbench().getHelpSystem().displayHelp();
			}
		}

		[LineNumberTable(new byte[] { 159, 137, 162, 140, 132, 163, 238, 69 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "org.eclipse.core.commands.ExecutionException" })]
		public virtual object execute(ExecutionEvent @event)
		{
			// When there is no active window this is null, and execute returns without showing
			// help.
			IWorkbenchWindow activeWorkbenchWindow = PlatformUI.getWorkbench().getActiveWorkbenchWindow();
			if (activeWorkbenchWindow == null)
			{
				return null;
			}
			// A null Display tells BusyIndicator to use the current thread's display. showWhile
			// runs the runnable synchronously, so it returns only after run has finished.
			BusyIndicator.showWhile((global::org.eclipse.swt.widgets.Display)null, (java.lang.Runnable)new HelpRunnable(this, activeWorkbenchWindow));
			return null;
		}

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelpHandler()
		{
		}

		/// <summary>
		/// Nothing is stored here, because enablement never changes and no listener needs
		/// notifying.
		/// </summary>
		[LineNumberTable(15)]
		public virtual void addHandlerListener(IHandlerListener handlerListener)
		{
		}

		[LineNumberTable(40)]
		public virtual bool isEnabled()
		{
			return true;
		}

		[LineNumberTable(45)]
		public virtual bool isHandled()
		{
			return true;
		}

		[LineNumberTable(50)]
		public virtual void removeHandlerListener(IHandlerListener handlerListener)
		{
		}

		[LineNumberTable(19)]
		public virtual void dispose()
		{
		}
	}
}
