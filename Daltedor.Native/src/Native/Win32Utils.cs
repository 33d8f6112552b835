using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Daltedor.Native
{
	/// <summary>
	/// Window helpers built on Win32.
	/// </summary>
	public static class Win32Utils
	{
		private const int WM_ACTIVATE = 0x0006;
		private const int WM_NCACTIVATE = 0x0086;
		private const int WM_SETCURSOR = 0x0020;
		private const uint GA_ROOT = 2;

		/// <summary>
		/// Runs the pending messages of this thread, then gives up the rest of the time slice, so
		/// a wait loop built on it neither blocks the UI nor spins.
		/// </summary>
		public static void DoEventssAndYield()
		{
			Application.DoEvents();
			Thread.Sleep(1);
		}

		public static IntPtr GetTopLevel(IntPtr hWnd)
		{
			return Win32.GetAncestor(hWnd, GA_ROOT);
		}

		public static string GetClassName(IntPtr hWnd)
		{
			StringBuilder name = new StringBuilder(256);
			Win32.GetClassName(hWnd, name, name.Capacity);
			return name.ToString();
		}

		public static Rectangle GetWindowRectangle(IntPtr hWnd)
		{
			Win32.RECT rect = new Win32.RECT();
			Win32.GetWindowRect(hWnd, ref rect);
			return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
		}

		public static Point ScreenToClient(IntPtr hWnd, Point screenPoint)
		{
			Win32.ScreenToClient(hWnd, ref screenPoint);
			return screenPoint;
		}

		/// <summary>
		/// Posts WM_CLOSE, so the window closes as if the user closed it, after this call returns.
		/// </summary>
		public static void CloseWindow(IntPtr hWnd)
		{
			Win32.PostMessage(hWnd, (WindowsMessages)Win32.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Closes a main window; closing the last one ends the application.
		/// </summary>
		public static void Shutdown(IntPtr hWnd)
		{
			CloseWindow(hWnd);
		}

		/// <summary>
		/// True for WM_ACTIVATE and WM_NCACTIVATE; activate then tells whether the window is
		/// becoming active (true) or inactive.
		/// </summary>
		public static bool IsActivatingMessage(Message m, out bool activate)
		{
			switch (m.Msg)
			{
				case WM_ACTIVATE:
					// The low word is WA_INACTIVE (0), WA_ACTIVE or WA_CLICKACTIVE.
					activate = ((long)m.WParam & 0xFFFF) != 0;
					return true;
				case WM_NCACTIVATE:
					activate = m.WParam != IntPtr.Zero;
					return true;
			}
			activate = false;
			return false;
		}

		/// <summary>
		/// Answers WM_SETCURSOR with the given system cursor (an IDC_ id). Returns true when the
		/// message was handled, so the caller skips the default handling.
		/// </summary>
		public static bool HandleSetCursor(ref Message m, int cursorId)
		{
			if (m.Msg != WM_SETCURSOR) return false;
			Win32.SetCursor(Win32.LoadCursor(IntPtr.Zero, cursorId));
			m.Result = new IntPtr(1);
			return true;
		}

		/// <summary>
		/// Posts the message to the nearest ancestor outside this process, the window hosting this
		/// one; if there is none, to the top-most ancestor.
		/// </summary>
		public static void PostToParent(Message m)
		{
			uint ownPid = (uint)Process.GetCurrentProcess().Id;
			IntPtr target = m.HWnd;
			for (IntPtr parent = Win32.GetParent(target); parent != IntPtr.Zero; parent = Win32.GetParent(parent))
			{
				target = parent;
				uint pid;
				Win32.GetWindowThreadProcessId(parent, out pid);
				if (pid != ownPid) break;
			}
			if (target != m.HWnd)
				Win32.PostMessage(target, (WindowsMessages)m.Msg, m.WParam, m.LParam);
		}

		/// <summary>
		/// Reads a value under HKEY_CURRENT_USER; null when the key or value is missing.
		/// </summary>
		public static object ReadRegistryKey(string keyName, string valueName)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
				return key != null ? key.GetValue(valueName) : null;
		}

		/// <summary>
		/// Frees a native library loaded in this process until it is unloaded. A name without an
		/// extension gets ".dll", as LoadLibrary does.
		/// </summary>
		public static void UnloadNativeLib(string path)
		{
			IntPtr module;
			while ((module = Win32.GetModuleHandle(path)) != IntPtr.Zero && Win32.FreeLibrary(module)) { }
		}
	}
}
