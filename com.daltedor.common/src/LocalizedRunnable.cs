/*
 * Runnable base that applies JUIUtil.LCID to the current thread on each run and then calls the
 * subclass's doRun.
 */
using System.Runtime;

namespace com.daltedor.common
{
	using Logger = java.util.logging.Logger;

	using CultureUtils = com.daltedor.utils.CultureUtils;

	public abstract class LocalizedRunnable : SRunnable
	{
		public LocalizedRunnable() : base()
		{
		}

		public LocalizedRunnable(Logger log) : base(log)
		{
		}

		/// <summary>
		/// The LCID is set first so that all work in doRun happens under that culture.
		/// </summary>
		public override void unsafeRun()
		{
			CultureUtils.setCurrentThreadLCID(JUIUtil.LCID);
			doRun();
		}

		protected internal abstract void doRun();
	}
}
