using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util.logging;
using com.daltedor.utils;

namespace com.daltedor.common
{
	/// <summary>
	/// Runnable that never lets an exception escape run(); the failure is logged and kept so the
	/// caller can surface it later through checkException().
	/// </summary>
	public abstract class SRunnable : global::System.Object, java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private readonly Logger _log;

		/// <summary>
		/// Holds only the most recent failure and is never cleared, so reusing an instance keeps an
		/// old exception after a later successful run.
		/// </summary>
		private System.Exception _exception;

		/// <exception cref="java.lang.Throwable">
		/// </exception>
		/// <summary> Same as run, but throws an exception</summary>
		public abstract void  unsafeRun();

		public SRunnable(Logger log) : base()
		{
			_log = log;
		}

		/// <summary>
		/// Falls back to the shared Job.Log logger.
		/// </summary>
		public SRunnable() : this(Job.Log)
		{
		}

		[LineNumberTable(new byte[]{159, 138, 162, 155, 98, 104, 151})]
		/// <summary> Runs Runnable. Safe</summary>
		public void  run()
		{
			try
			{
				unsafeRun();
			}
			catch (global::System.Exception ex)
			{
				// Stored before logging so the failure is kept for checkException() even if
				// logging itself throws.
				_exception = ex;
				_log.log(Level.SEVERE, "", ex);
			}
		}
		
		[LineNumberTable(new byte[] { 159, 135, 98, 105, 110 })]
		/// <summary> Check exception in run and rethrow if exists</summary>
		public virtual void  checkException()
		{
			// Does nothing when run() has not failed, or has not been called yet.
			if (_exception != null)
			{
				Utils.rethrow(_exception);
			}
		}
	}
}
