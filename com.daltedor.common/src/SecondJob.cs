/*
 * Runs a subclass's parameterless run() as a job and always reports OK status. run(monitor) first
 * sets the thread's culture from JUIUtil.LCID, then stores the monitor so run() can read it
 * through getMonitor. If run() throws, the exception is recorded with setException and passed to
 * checkException. The flag given to checkException is true only when neither noThrow nor
 * setRunFromExecJob applies. If control continues, the exception is logged as a warning.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;
namespace com.daltedor.common
{
	public abstract partial class SecondJob : Job
	{
		private IProgressMonitor _monitor;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _ignoreExceptions;
		private bool _runFromExecJob;
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal abstract void run();
		[LineNumberTable(22)]
		public virtual void setRunFromExecJob()
		{
			_runFromExecJob = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(21)]
		public virtual Exception getExecJobException()
		{
            Exception result;
			// With noThrow set, callers never see the recorded exception here.
			if (_ignoreExceptions)
			{
				result = null;
			}
			else
			{
				result = getException();
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 107, 104,
			103, 156, 98, 104, 123,
			123
		})]
		public override sealed IStatus run(IProgressMonitor monitor)
		{
			try
			{
				CultureUtils.setCurrentThreadLCID(JUIUtil.LCID);
				// Stored before run() so that getMonitor returns this monitor inside it; before
				// the first run it is null.
				_monitor = monitor;
				run();
				return Status.OK_STATUS;
			}
			catch (Exception e)
			{
				setException(e);
			}
			checkException(!_ignoreExceptions && !_runFromExecJob);
			Job.Log.log(java.util.logging.Level.WARNING, "Ignoring exception during job.", getException());
			return Status.OK_STATUS;
		}
		[LineNumberTable(new byte[]
		{
			159, 138, 161, 67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SecondJob(string name, bool noThrow) : base(name)
		{
			_ignoreExceptions = noThrow;
		}
		[LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public SecondJob() : this(false)
		{
		}
		[LineNumberTable(24)]
		protected internal virtual IProgressMonitor getMonitor()
		{
			return _monitor;
		}
	}
}
