namespace com.daltedor.sharepoint.sidebar.toolkit
{
	using Disposable = com.daltedor.common.Disposable;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Display = org.eclipse.swt.widgets.Display;

	/// <summary>
	/// Delays applying a filter while the user types: each schedule call restarts the wait, and
	/// only when it runs out is the target told to apply the filter (unless it asks to abort).
	/// </summary>
	public class FilterRefreshHelper : java.lang.Object, Disposable
	{
		public interface IFilterTarget
		{
			void onFilterApplied();

			bool abort();
		}

		private readonly IFilterTarget _target;
		private ApplyRunnable _pending;
		private bool _disposed;

		public FilterRefreshHelper(IFilterTarget target)
		{
			_target = target;
		}

		/// <summary>
		/// Restarts the wait; the filter is applied on the UI thread after delay milliseconds.
		/// </summary>
		public virtual void schedule(long delay)
		{
			if (_disposed)
			{
				return;
			}
			cancel();
			ApplyRunnable r = new ApplyRunnable(this);
			_pending = r;
			Display display = Display.getCurrent() ?? Display.getDefault();
			if (display != null && !display.isDisposed())
			{
				display.timerExec((int)delay, r);
			}
		}

		private void cancel()
		{
			if (_pending != null)
			{
				_pending._cancelled = true;
				_pending = null;
			}
		}

		public virtual void dispose()
		{
			_disposed = true;
			cancel();
		}

		public virtual bool isDisposed()
		{
			return _disposed;
		}

		internal class ApplyRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly FilterRefreshHelper _helper;
			internal bool _cancelled;

			internal ApplyRunnable(FilterRefreshHelper helper)
			{
				_helper = helper;
			}

			public virtual void run()
			{
				if (_cancelled || _helper._disposed)
				{
					return;
				}
				_helper._pending = null;
				if (!_helper._target.abort())
				{
					_helper._target.onFilterApplied();
				}
			}
		}
	}
}
