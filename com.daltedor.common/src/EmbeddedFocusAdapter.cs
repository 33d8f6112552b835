/*
 * Routes SWT focus-lost events to the subclass's handleFocusLost, running it either synchronously
 * or asynchronously through JUIUtil. useAsyncInvoke asks Win32 which window has native focus and
 * maps it back to an SWT widget. Deferred execution is chosen only in embedded-window mode, when
 * focus has moved outside the shell of the watched control.
 */
using IKVM.Attributes;
using java.util.logging;
using org.eclipse.swt.events;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
    
    [Implements(new string[] { "org.eclipse.swt.events.FocusListener" })]
    public abstract class EmbeddedFocusAdapter : java.lang.Object, FocusListener, SWTEventListener, java.util.EventListener
    {
        
        
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static Logger Log = Logger.getLogger("com.daltedor.common.EmbeddedFocusAdapter", EmbeddedFocusAdapter.getCallerID());
        
        
        // The control whose shell is compared against the current focus owner.
        private Control _control;
        
        
        private static ikvm.@internal.CallerID callerId;
        
        [LineNumberTable(new byte[] {
            159, 136, 66, 137, 104})]
        public EmbeddedFocusAdapter(Control control)
        {
            this._control = control;
        }
        
        protected internal abstract void handleFocusLost(FocusEvent fe);
        
        [LineNumberTable(new byte[] {
            159, 132, 98, 137, 105, 137, 
            105})]
        public virtual void focusLost(FocusEvent e)
        {
            // The event is captured in a runnable, so handleFocusLost may run after this listener
            // has returned when the async path is taken.
            EmbeddedFocusAdapter.FocusLostRunnable runnable = new EmbeddedFocusAdapter.FocusLostRunnable(this, e);
            if (this.useAsyncInvoke())
            {
                JUIUtil.asyncExec(runnable);
            }
            else
            {
                JUIUtil.syncExec(runnable);
            }
        }
        
        [LineNumberTable((ushort)51)]
        public virtual void focusGained(FocusEvent e)
        {
        }
        
        [LineNumberTable(new byte[] {
            159, 134, 98, 113, 114, 127, 
            68})]
        protected internal virtual bool useAsyncInvoke()
        {
            // Must run on the UI thread, since Display.getCurrent() returns null elsewhere.
            // findWidget gives null when no SWT widget owns the focused native handle.
            Widget curFocus = Display.getCurrent().findWidget(OS.GetFocus());
            // The check avoids building the boxed format arguments when FINE logging is off.
            if (EmbeddedFocusAdapter.Log.isLoggable(Level.FINE))
            {
                EmbeddedFocusAdapter.Log.fine(JTextUtil.format("Focus is in {0}, {1}, {2}", new object[]
					{
						java.lang.Long.valueOf(OS.GetFocus()),
						java.lang.Boolean.valueOf(curFocus != null),
						java.lang.Boolean.valueOf(curFocus is Control && ((Control) curFocus).getShell() == this._control.getShell())
					}));
            }
            // Runs deferred only when JUIUtil.EMBEDDED_WINDOW is true and focus is not in a
            // Control of the same shell. A null or non-Control focus owner counts as outside.
            return JUIUtil.EMBEDDED_WINDOW && (!(curFocus is Control) || ((Control) curFocus).getShell() != this._control.getShell());
        }
        
        internal static ikvm.@internal.CallerID getCallerID()
        {
            if (EmbeddedFocusAdapter.callerId == null)
            {
                EmbeddedFocusAdapter.callerId = new EmbeddedFocusAdapter.CallerIdImpl();
            }
            return EmbeddedFocusAdapter.callerId;
        }
        
        
        internal class FocusLostRunnable : java.lang.Object, java.lang.Runnable
        {
            
            
            [Modifiers(Modifiers.Synthetic | Modifiers.Final )]
            internal EmbeddedFocusAdapter adapter;
            
            
            [Modifiers(Modifiers.Synthetic | Modifiers.Final )]
            private FocusEvent focusEvent;
            
            [LineNumberTable(new byte[] {
            159, 142, 98, 239, 104}), Modifiers(Modifiers.Synthetic)]
            internal FocusLostRunnable(EmbeddedFocusAdapter efa, FocusEvent fe)
            {
                this.adapter = efa;
                this.focusEvent = fe;
            }
            
            [LineNumberTable(42)]
            public virtual void run()
            {
                // Passes the original event through unchanged.
                this.adapter.handleFocusLost(this.focusEvent);
            }
        }
        
        
        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
