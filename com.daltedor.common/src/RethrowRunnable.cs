using System;
using java.lang;
using com.daltedor.utils;

namespace com.daltedor.common
{
	/// <summary>A runnable implements <seealso cref="Runnable.run"/> and allows derivatives 
	/// to doRun(). When an exception is thrown from doRun(), it will be rethrown 
	/// from run. The runnable can be used with anything accepting a Runnable.
	/// </summary>
	public abstract class RethrowRunnable:java.lang.Object, Runnable
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  run()
		{
			// Any exception from doRun is passed to Utils.rethrow instead of leaving run directly.
			try
			{
				doRun();
			}
			catch (System.Exception e)
			{
				System.Exception t = e;
				// Runnables can't throw exceptions, so ask the platform
				// parent to rethrow it.
				Utils.rethrow(t);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RethrowRunnable():base()
		{
		}
		protected internal abstract void  doRun();
	}
}
