/*
 * Hooks one window's procedure and passes each message down a chain of DisposableNativeWindow
 * objects held by weak references, so an attached window can be collected without being released.
 * WndProc hands a message to the first live window; that window may call Next to forward it to the
 * following live one, and when none is left the message reaches the window's own procedure. A
 * Dispose requested while a message is being handled is only marked, and the outermost WndProc
 * completes it when the nesting count drops back to zero.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using log4net;


namespace Daltedor.Native
{
	internal sealed class Agent : NativeWindow
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// List order is chain order: Assign appends, so the earliest assigned window sees each
		/// message first.
		/// </summary>
		private readonly List<WeakReference> _attachedWindows
			= new List<WeakReference>();
		private readonly object _lockObject = new object();
		private bool _disposed;
		private bool _disposing;
		private int _callCount;

		public Agent(IntPtr handle)
		{
			IntPtr ws1 = Win32.GetWindowLongPtr(handle, Win32.GWL_WNDPROC);
			this.AssignHandle(handle);
			IntPtr ws2 = Win32.GetWindowLongPtr(handle, Win32.GWL_WNDPROC);
		}

		public Agent(CreateParams cp)
		{
			this.CreateHandle(cp);
			IntPtr ws1 = Win32.GetWindowLongPtr(this.Handle, Win32.GWL_WNDPROC);
		}

		public bool IsDisposed
		{
			get { return _disposed; }
			private set { _disposed = value; }
		}

		public bool IsDisposing
		{
			get { return _disposing; }
			private set { _disposing = value; }
		}

		~Agent()
		{
			Dispose(false);
		}

		public void Assign(DisposableNativeWindow window)
		{
			lock (_lockObject)
			{
				_attachedWindows.Add(new WeakReference(window));
			}
		}

		public void Release(DisposableNativeWindow window)
		{
			lock (_lockObject)
			{
				int index = _attachedWindows.FindIndex(wr => wr.Target == window);

				if (index != -1)
					_attachedWindows.RemoveAt(index);
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		public void Next(DisposableNativeWindow currentWindow, ref Message m)
		{
			if (IsDisposed)
				return;
			DisposableNativeWindow window;
			int index;

			lock (_lockObject)
			{
				// If currentWindow is not in the list, FindIndex gives -1, and -1 + 1 = 0 restarts
				// the search at the first window.
				index = _attachedWindows.FindIndex(wr => wr.Target == currentWindow);
				window = GetNextWindow(index + 1);
			}

			if (window != null)
				window.PerformWndProc(ref m);
			else if (!IsDisposed)
				base.WndProc(ref m);
		}

		private void Dispose(bool disposManaged)
		{
			if (IsDisposed)
				return;

			IsDisposing = true;

			// A message is still being handled; the finally block in WndProc calls Dispose(true)
			// once the count returns to zero.
			if (_callCount > 0)
				return;

			IsDisposed = true;

			if (disposManaged)
			{
				DisposeManaged();
				GC.SuppressFinalize(this);
			}

			DisposeNative();
		}

		protected override void WndProc(ref Message m)
		{
			if (IsDisposed)
				return;

			++_callCount;
			try
			{
				// WM_NCDESTROY
				if (m.Msg == 0x0082)
				{
					base.WndProc(ref m);
					Dispose();
					return;
				}

				DisposableNativeWindow window = GetNextWindow(0);

				if (window != null)
				{
					// An exception from the chain is logged and swallowed, and that message then
					// gets no default handling.
					try
					{
						window.PerformWndProc(ref m);
					}
					catch (Exception ex)
					{
						string message = string.Format("Failed calling WndProc on disposable windows, HashCode: {0:X}", m.GetHashCode());
						Log.Fatal(message, ex);
					}
				}
				else
				{
					base.WndProc(ref m);
				}
			}
			finally
			{
				if (--_callCount == 0 && IsDisposing)
					Dispose(true);
			}
		}

		public override void ReleaseHandle()
		{
			base.ReleaseHandle();
		}

		private void DisposeManaged()
		{
			lock (_lockObject)
			{
				_attachedWindows.Clear();
			}
		}

		private void DisposeNative()
		{
			IntPtr handle = this.Handle;
			IntPtr wproc = Win32.GetWindowLongPtr(handle, Win32.GWL_WNDPROC);
			this.ReleaseHandle();
			IntPtr wproc2 = Win32.GetWindowLongPtr(handle, Win32.GWL_WNDPROC);
		}

		private DisposableNativeWindow GetNextWindow(int startIndex)
		{
			int index;

			lock (_lockObject)
			{
				// Once disposal is marked, no window is returned, so callers fall through to the
				// default procedure.
				for (index = startIndex; !IsDisposing && (index < _attachedWindows.Count); index++)
				{
					DisposableNativeWindow window = (DisposableNativeWindow)(_attachedWindows[index].Target);
					if (window != null)
						return window;
				}
			}
			return null;
		}
	}
}
