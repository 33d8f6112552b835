/*
 * Blocks this thread in Shell32Wrapper.WaitForHandle on the handle given at construction, then
 * passes that same handle to the finalizer.
 */
namespace com.daltedor.common
{
	/// <summary>
	/// Waits for process termination and then runs the finalizer.
	/// </summary>
	public class WaitingProcessTerminatingThread : global::java.lang.Thread
	{
		internal long handle;
		internal IFinalizer finalizer;

		public WaitingProcessTerminatingThread(long handle, IFinalizer finalizer)
		{
			this.handle = handle;
			this.finalizer = finalizer;
		}

		public override void run()
		{
			global::com.daltedor.common.win32.Shell32Wrapper sh = global::com.daltedor.common.win32.Shell32Wrapper.getInstance();
			sh.WaitForHandle(handle);
			// The finalizer runs on this background thread, not on the one that started it.
			finalizer.finalize(handle);
		}
	}
}
