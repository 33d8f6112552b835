namespace com.daltedor.sharepoint.sidebar.controls
{
	using Disposable = com.daltedor.common.Disposable;
	using SWT = org.eclipse.swt.SWT;
	using Cursor = org.eclipse.swt.graphics.Cursor;
	using Control = org.eclipse.swt.widgets.Control;

	/// <summary>
	/// Shows the wait cursor over a set of controls while work runs and puts their own cursors back
	/// afterwards. Controls added while waiting get the wait cursor at once.
	/// </summary>
	public class CursorSuspender : java.lang.Object, Disposable
	{
		private readonly java.util.List _controls = new java.util.ArrayList();
		private readonly java.util.Map _savedCursors = new java.util.HashMap();
		private bool _waiting;
		private bool _disposed;

		public CursorSuspender()
		{
		}

		public CursorSuspender(Control control)
		{
			add(control);
		}

		public virtual void add(Control control)
		{
			if (_disposed || control == null || _controls.contains(control))
			{
				return;
			}
			_controls.add(control);
			if (_waiting)
			{
				setWait(control);
			}
		}

		public virtual void remove(Control control)
		{
			if (control == null || !_controls.remove(control))
			{
				return;
			}
			if (_waiting)
			{
				restore(control);
			}
		}

		public virtual void waitCursor()
		{
			if (_disposed || _waiting)
			{
				return;
			}
			_waiting = true;
			java.util.Iterator it = _controls.iterator();
			while (it.hasNext())
			{
				setWait((Control)it.next());
			}
		}

		public virtual void resumeCursor()
		{
			if (!_waiting)
			{
				return;
			}
			_waiting = false;
			java.util.Iterator it = _controls.iterator();
			while (it.hasNext())
			{
				restore((Control)it.next());
			}
		}

		private void setWait(Control control)
		{
			if (control.isDisposed())
			{
				return;
			}
			_savedCursors.put(control, control.getCursor());
			control.setCursor(control.getDisplay().getSystemCursor(SWT.CURSOR_WAIT));
		}

		private void restore(Control control)
		{
			Cursor saved = (Cursor)_savedCursors.remove(control);
			if (!control.isDisposed())
			{
				control.setCursor(saved != null && saved.isDisposed() ? null : saved);
			}
		}

		public virtual void dispose()
		{
			if (_disposed)
			{
				return;
			}
			resumeCursor();
			_controls.clear();
			_disposed = true;
		}

		public virtual bool isDisposed()
		{
			return _disposed;
		}
	}
}
