/*
 * Adapts ContentTaskProgress, which counts work in longs, to an Eclipse IProgressMonitor, which
 * counts in ints; with a null monitor every call does nothing and isCanceled returns false.
 */
using System;
using java.lang;
using org.eclipse.core.runtime;
using com.daltedor.contentlibrary;

namespace com.daltedor.common
{
	public class ProgressMonitorAdapter:java.lang.Object, ContentTaskProgress
	{
		public ProgressMonitorAdapter(IProgressMonitor monitor):base()
		{
			_monitor = monitor;
		}
		public virtual void  beginTask(long work)
		{
			// Rounds work / Int32.MaxValue up so the scaled total fits an int; e.g. 5,000,000,000
			// gives unit 3 and 1,666,666,666 ticks, and zero work still gets unit 1.
			_unit = (work + 2147483647L - 1)/2147483647L;
			if (_unit == 0)
				_unit = 1;
			_workRem = 0;
			if (_monitor != null)
				_monitor.beginTask(" ", (int) (work / _unit));
		}
		public virtual void  done()
		{
			if (_monitor != null)
			{
				_monitor.done();
			}
		}
		public virtual bool isCanceled()
		{
			if (_monitor != null)
				return _monitor.isCanceled();
			return false;
		}

		public virtual void setCanceled(bool state)
		{
			System.Int32 e = state ? 1 : 0;
			if (_monitor != null)
				_monitor.setCanceled(0 != e);
		}
		
		public virtual void  worked(int work)
		{
			// Carries remainders smaller than a unit: with unit 3, worked(5) reports 1 and keeps
			// 2, then the next worked(5) reports 2 and keeps 1.
			_workRem = (int) ((System.Int64) _workRem + work % _unit);
			work = (int) (work/_unit);
			if (_workRem >= _unit)
			{
				work++;
				_workRem = (int) (_workRem - _unit);
			}
			if (_monitor != null)
				_monitor.worked(work);
		}
		
		internal IProgressMonitor _monitor;
		internal long _unit;
		internal int _workRem;
	}
}
