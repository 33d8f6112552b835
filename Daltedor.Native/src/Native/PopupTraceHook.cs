/*
 * Reports when matching popup windows appear or go away on one UI thread. The constructor first
 * walks the existing top-level windows and reports each match as created, then installs a
 * WH_CALLWNDPROCRET hook on that thread that reports matches after WM_CREATE and WM_DESTROY have
 * been handled. Disposing removes the hook.
 */
using System;
using System.Reflection;
using Daltedor.Utils;
using log4net;

namespace Daltedor.Native {

public class PopupTraceHook : DisposableBase {

public delegate void PopupNotify(IntPtr windowHandle);

private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

private readonly PopupNotify _popupCreated;

private readonly PopupNotify _popupDestroyed;

private readonly WindowsHook _popupWinodHook;

public PopupTraceHook(UInt32 uiThreadId, PopupNotify popupCreated, PopupNotify popupDestroyed) {
	_popupCreated = popupCreated;
	_popupDestroyed = popupDestroyed;
	// A failure while enumerating is logged and the hook is still installed.
	try {
		Win32.EnumWindows(delegate (IntPtr hWnd, IntPtr lParam) {
			if (IsPopup(hWnd)) {
				Log.DebugFormat("PopupCreated in EnumWindows {0}", hWnd);
				_popupCreated(hWnd);
			}
			return true;
		});
	} catch (Exception e) {Log.Error("Failed enumerating windows", e);}
	_popupWinodHook = new WindowsHook(uiThreadId, Win32.HookType.WH_CALLWNDPROCRET, HookProc);
}

protected override void DisposeManaged() {
	_popupWinodHook.Dispose();
}

/// <summary>
/// A match needs the given window class, a parent of the second class with WS_EX_APPWINDOW set, and
/// that parent owned by the current process.
/// </summary>
static private bool IsPopup(IntPtr hWnd) {
	if (Win32Utils.GetClassName(hWnd) != "MsoCommandBarPopup") return false;
	var parent = Win32.GetParent(hWnd);
	// 0x00040000 = WS_EX_APPWINDOW
	if (Win32Utils.GetClassName(parent) != "rctrl_renwnd32" || (Win32.GetWindowLong(parent, Win32.GWL_EXSTYLE) & 0x00040000) == 0) return false;
	UInt32 processId;
	Win32.GetWindowThreadProcessId(parent, out processId);
	return processId == System.Diagnostics.Process.GetCurrentProcess().Id;
}

private void HookProc(IntPtr hookId, int nCode, IntPtr wParam, IntPtr lParam) {
	Win32.CWPRETSTRUCT cwpret = Win32.PtrToStructure<Win32.CWPRETSTRUCT>(lParam);
	switch (cwpret.message) {
		case Win32.WM_CREATE:
			if (IsPopup(cwpret.hwnd)) {
				Log.DebugFormat("PopupCreated {0}", cwpret.hwnd);
				_popupCreated(cwpret.hwnd);
			}
			break;
		case Win32.WM_DESTROY:
			if (IsPopup(cwpret.hwnd)) {
				Log.DebugFormat("PopupDestroyed {0}", cwpret.hwnd);
				_popupDestroyed(cwpret.hwnd);
			}
			break;
	}
}
}
}
