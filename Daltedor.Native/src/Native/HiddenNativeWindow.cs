/*
 * Creates a zero-width window under the desktop, with the caption as its text. Disposing first
 * releases its Agent, then destroys the window.
 */
using System;
using log4net;
using System.Windows.Forms;
using System.Reflection;

namespace Daltedor.Native
{
	public class HiddenNativeWindow : DisposableNativeWindow
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public HiddenNativeWindow() : this(String.Empty) {}

		public HiddenNativeWindow(string caption)
		{
			CreateParams cp = new CreateParams {
				Parent = Win32.GetDesktopWindow(),
				Width = 0,
				Caption = caption
			};
			CreateHandle(cp);
		}

		protected override void DisposeNative()
		{
			base.DisposeNative();
			DestroyHandle();
			Log.Debug("Disposed");
		}

	}
}
