namespace com.daltedor.sharepoint.sidebar.dialogs
{
	using IKVM.Attributes;
	using System;
	using System.Runtime.CompilerServices;
	using com.daltedor.common;
	using com.daltedor.common.win32;
	using com.daltedor.sharepoint.sidebar.extensions;
	using org.eclipse.swt.events;
	using org.eclipse.swt.widgets;
	using java.util.logging;
	using Dialog = org.eclipse.jface.dialogs.Dialog;
	
	public class DialogHelper : global::java.lang.Object
	{
		
		private const string SidebarContextId = "com.daltedor.sharepoint.sidebar.rcphost.sidebarContext";
		
		private static bool _opened = false;
		
		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static Logger Log;
		
		[SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		// This method tries to avoid an interactive modal dialog during the blocking call. 
		// An interactive modal dialog would cause the native RPM to stop returning msg and deadlock. 
		// (for non blocking dialogs we send REPARENT_DIALOG msg and return immediately)
		[LineNumberTable(new byte[]{159, 133, 97, 67, 111, 113, 168, 104, 136, 135, 104, 107, 104, 115, 104, 141, 236, 112, 104, 108, 103, 230, 61, 104, 108, 231, 14, 195, 103, 100, 135, 105, 237, 103, 104, 108, 103, 235, 61, 104, 108, 231, 24, 131, 105, 237, 99, 104, 108, 103, 228, 24, 246, 69, 240, 96, 104, 108, 103, 233, 61, 104, 108, 231, 30, 228, 70, 204, 100, 243, 71, 105, 100, 163, 254, 73, 104, 108, 103, 241, 54, 99, 252, 70, 104, 108, 103, 228, 57, 203, 104, 108, 103, 228, 61, 227, 60})]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static int openReparentedDialog(Dialog dialog, bool block, IMessage message, Shell parentShell)
        {
            // Only one dialog may be opened at a time in the sidebar.
            if (_opened)
            {
                // if we are not embedded the user may trigger this function while a dialog is open,
                // and this is not "code error" so we do not send a log
                if (isRCNotEmbedded())
                {
                    JUIUtil.openErrorMessageBox(DialogMessages.EditingSessionConfirmationDialogTitle, DialogMessages.EditingSessionConfirmationDialog, null);
                    // The second dialog is not opened. The caller gets a cancel return code.
                    return global::org.eclipse.jface.window.Window.CANCEL;
                }
            }
            if (JUIUtil.EMBEDDED_WINDOW)
            {
                NativeWindowManager.bringShellToTop(parentShell, false);
            }
			_opened = true;

			try{
                // If embedded block the context
				if (JUIUtil.EMBEDDED_WINDOW)
                {
                    JUIUtil.deactivateContext(SidebarContextId);
                }

				bool blocking = block;

                // Decide which open method should perform the open of the dialog
            	int[] res = new int[]{0}; 
            	// The dialog opens directly when there is no message, when the sidebar is embedded
            	// or has no standalone window, or when the message was already replied.
            	if (message == null || !isRCNotEmbedded() || message.isReplied())
            	{
            		dialog.setBlockOnOpen(blocking);
            		// A runnable cannot return a value, so the array carries the dialog's return
            		// code back from the UI thread.
            		JUIUtil.syncExec(new OpenDialogRunnable(res, dialog));
					int retCode = res[0];
					return retCode;
            	}

				// a display is available on this thread: create the dialog here and request reparenting
            	Display display = Display.getCurrent();
            	if (display != null) 
            	{
                    // Only create, not open, so a shell exists for the host to reparent and show.
                    dialog.create();
            		message.sendReparentDialogMessage(dialog);
	            	if (blocking == false)
	            	{
                        return 0;
	            	}

                    // This thread owns the display, so it must keep dispatching events itself
                    // until the shell is gone. Otherwise the dialog would never get input.
                    while (true)
                    {
                        // The  event has caused the dialog to be closed
                        if (dialog.getShell() == null || dialog.getShell().isDisposed())
                        {
                        	int retCode = dialog.getReturnCode();
                            return retCode;
                        }

                        // Dispatch a UI event and process it.
                        if (!display.readAndDispatch())
                        {
                            display.sleep();
                        }
                    }
            	}
				
				// Blocking at remote control environment includes:
				// 1. creating the dialog on the UI thread
                // 2. requesting the dialog to be reparented
                // 3. waiting for the dialog to be disposed
            	JUIUtil.syncExec(new CreateDialogRunnable(dialog));
				// is block intent is true, get notified when the dialog is disposed
				ReturnCodeDisposeListener disposeListener = null;
				if (blocking)
				{
                    // The listener goes on before the reparent request is sent, so a close that
                    // follows the request still reaches it. It copies the return code into res and
                    // wakes the wait below, so both must use the same array.
                    disposeListener = new ReturnCodeDisposeListener(res, dialog);
                    dialog.buttonBar.addDisposeListener(disposeListener);
				}
            	message.sendReparentDialogMessage(dialog);

                // is block intent is false, return already
            	if (blocking == false)
            	{
                    return 0;
            	}

				try {
					// This waits on res, the same monitor the dispose listener locks and notifies.
					// The array is both the result slot and the lock object.
					lock (res)
					{
						while (!disposeListener.disposed)
						{
							global::java.lang.Object.instancehelper_wait(res);
						}
					}
				} catch (global::java.lang.InterruptedException ee) {
					Log.log(Level.SEVERE, "", ee);
				}
				// This holds the code written by the listener. It stays 0 if the wait was
				// interrupted before the dialog was disposed.
				return res[0];
            }
            finally {
                // If we had an embedded window, activate the UI context again
                if (JUIUtil.EMBEDDED_WINDOW)
                {
                    // Undoes the deactivation at the start on every exit path, including
                    // exceptions.
                    JUIUtil.activateContext(SidebarContextId);
                }
                // Cleared on every exit, including the non-blocking returns, so the flag only
                // spans this call.
                _opened = false;
            }
		}
		
        [LineNumberTable(new byte[]{159, 115, 130, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isRCNotEmbedded()
        {
            IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();
            // True only with a standalone window while not embedded.
            if (provider.hasStandaloneWindow() && !JUIUtil.EMBEDDED_WINDOW)
            {
                return true;
            }

            return false;
        }

		
        [LineNumberTable(new byte[]{159, 136, 162, 135, 250, 59})]
        static DialogHelper()
        {
            _opened = false;
            // callerId is still null here, so this call creates it.
            Log = Logger.getLogger(global::ikvm.@internal.ClassLiteral<DialogHelper>.Value.getName(), getCallerID());
        }
		
        [LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogHelper()
		{
		}
		
        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static int openReparentedDialog(Dialog dialog, IMessage message, Shell parentShell)
		{
            // Without a block argument the call always blocks.
            return DialogHelper.openReparentedDialog(dialog, true, message, parentShell);
		}


        internal static global::ikvm.@internal.CallerID getCallerID()
        {
            if (callerId == null)
                callerId = new DialogHelper.CallerIdImpl();
            return callerId;
        }
        
        internal class OpenDialogRunnable : global::java.lang.Object, global::java.lang.Runnable
        {
            [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
            private int[] result;

            [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
            private Dialog dialog;

            [LineNumberTable(new byte[]{
	        159,
	        142,
	        98,
	        239,
	        115})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal OpenDialogRunnable(int[] iarr, Dialog d)
            {
                result = iarr;
                dialog = d;
            }

            [LineNumberTable(53)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                // With setBlockOnOpen(true), open() returns only after the dialog closes.
                result[0] = dialog.open();
            }
        }
        
		internal class CreateDialogRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private Dialog dialog;
			
            [LineNumberTable(new byte[]{159, 142, 98, 232, 160, 75})]
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal CreateDialogRunnable(Dialog d)
			{
				dialog = d;
			}
			
            [LineNumberTable(new byte[]{159, 123, 98, 110})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
			{
                dialog.create();
                return;
			}
        }
		
		[Implements(new string[]{"org.eclipse.swt.events.DisposeListener"})]
		internal class ReturnCodeDisposeListener : global::java.lang.Object, DisposeListener, global::org.eclipse.swt.@internal.SWTEventListener, global::java.util.EventListener
		{
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private int[] result;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private Dialog dialog;
			
			internal bool disposed;
			
			[LineNumberTable(new byte[]{159, 142, 98, 239, 160, 80})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ReturnCodeDisposeListener(int[] iarr, Dialog d)
			{
				result = iarr;
				dialog = d;
			}
			
            [LineNumberTable(new byte[]{159, 122, 162, 116, 110})]
            [MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void widgetDisposed(DisposeEvent e)
			{
				result[0] = dialog.getReturnCode();
				lock (result)
				{
					disposed = true;
					global::java.lang.Object.instancehelper_notify(result);
				}
			}
        }
        
        private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
