/*
 * Shows a browser version warning once per process; the flag is static, so every instance shares
 * it.
 */
using System;
using System.Windows.Forms;
using Daltedor.Utils;
using Daltedor.Native.Properties;

namespace Daltedor.Native {
public class WebErrorHandler {
	public WebErrorHandler() { }

	static private bool _showedOnBrowserVersionError = false;
	public void OnBrowserVErsionError(string browser, string version) {
		if (!_showedOnBrowserVersionError) {
			IWin32Window parent = Form.ActiveForm;
			// Without an active form, the owner falls back to the foreground window, then the top
			// window, and the box is unowned if both are zero.
			if (parent == null) {
				IntPtr hWnd = Win32.GetForegroundWindow();
				if (hWnd == IntPtr.Zero)
					hWnd = Win32.GetTopWindow(IntPtr.Zero);
				if (hWnd != IntPtr.Zero)
					parent = new Win32WindowWrapper(hWnd);
			}
			BiDiMessageBox.Show(	parent,
									string.Format(DisplayStrings.BrowserVersionWarningText, browser, version), 
									string.Format(DisplayStrings.BrowserVersionWarningTitle, browser), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
			_showedOnBrowserVersionError = true;
		}
	}
}
}
