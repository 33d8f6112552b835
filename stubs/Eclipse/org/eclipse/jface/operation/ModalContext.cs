// Stand-in for org.eclipse.jface.operation.ModalContext (JFace): runs work (optionally on another thread) while the UI keeps dispatching events
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.operation
{
    public class ModalContext : java.lang.Object
    {
        /// <summary>Runs the operation; forked, it runs on its own thread while this thread dispatches the display's events
        /// until it ends. An exception it throws is rethrown wrapped in InvocationTargetException (cancellation as InterruptedException).</summary>
        public static void run(IRunnableWithProgress operation, bool fork, IProgressMonitor monitor, Display display)
        {
            global::System.Exception thrown = null;
            if (!fork || display == null)
            {
                try { operation.run(monitor); }
                catch (global::System.Exception e) { thrown = e; }
            }
            else
            {
                bool done = false;
                var thread = new global::System.Threading.Thread(() =>
                {
                    try { operation.run(monitor); }
                    catch (global::System.Exception e) { thrown = e; }
                    finally
                    {
                        done = true;
                        if (!display.isDisposed()) display.wake();
                    }
                }) { IsBackground = true, Name = "ModalContext" };
                thread.Start();
                while (!done)
                {
                    if (display.isDisposed()) { thread.Join(); break; }
                    if (!display.readAndDispatch()) display.sleep();
                }
            }
            if (thrown is OperationCanceledException) throw new java.lang.InterruptedException(thrown.Message);
            if (thrown != null) throw new java.lang.reflect.InvocationTargetException(thrown);
        }
    }
}
