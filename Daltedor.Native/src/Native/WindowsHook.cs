using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Daltedor.Utils;
using log4net;

namespace Daltedor.Native
{
	/// <summary>
	/// A thread hook (SetWindowsHookEx) that hands each notification to a callback and then passes
	/// it on down the hook chain. Disposing removes the hook.
	/// </summary>
	public class WindowsHook : DisposableBase
	{
		public delegate void Callback(IntPtr hookId, int nCode, IntPtr wParam, IntPtr lParam);

		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly Callback _callback;
		// Kept in a field so the delegate the native side calls is not collected.
		private readonly Win32.HookProc _proc;
		private readonly IntPtr _hookId;

		/// <summary>
		/// Hooks the calling thread.
		/// </summary>
		public WindowsHook(Win32.HookType hookType, Callback callback)
			: this(Win32.GetCurrentThreadId(), hookType, callback)
		{
		}

		public WindowsHook(uint threadId, Win32.HookType hookType, Callback callback)
		{
			_callback = callback;
			_proc = HookProc;
			_hookId = Win32.SetWindowsHookEx(hookType, _proc, IntPtr.Zero, threadId);
			if (_hookId == IntPtr.Zero)
				Log.ErrorFormat("Setting hook {0} failed with error {1}", hookType, Marshal.GetLastWin32Error());
		}

		private IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			// A negative code must go straight down the chain untouched.
			if (nCode >= 0)
			{
				try
				{
					_callback(_hookId, nCode, wParam, lParam);
				}
				catch (Exception e)
				{
					Log.Error("Hook callback failed", e);
				}
			}
			return Win32.CallNextHookEx(_hookId, nCode, wParam, lParam);
		}

		protected override void DisposeNative()
		{
			Win32.UnhookWindowsHookEx(_hookId);
		}
	}
}
