/*
 * Timer task base that sets the running thread's culture to JUIUtil.LCID before handing control to
 * the subclass's runTask.
 */
using System.Runtime;

namespace com.daltedor.common
{
	using TimerTask = java.util.TimerTask;

	using CultureUtils = com.daltedor.utils.CultureUtils;

	public abstract class LocalizableTimerTask : TimerTask
	{
		/// <summary>
		/// Sealed so subclasses cannot skip the culture step; they override runTask instead.
		/// </summary>
		public sealed override void run()
		{
			CultureUtils.setCurrentThreadLCID(JUIUtil.LCID);
			runTask();
		}

		public abstract void runTask();
	}
}
