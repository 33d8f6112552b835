using System.Windows.Forms;

namespace Daltedor.Native
{
	/// <summary>
	/// Reads mouse messages into WinForms mouse events.
	/// </summary>
	public static class MouseHook
	{
		private const int WM_PARENTNOTIFY = 0x0210;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;

		/// <summary>
		/// For WM_PARENTNOTIFY the mouse message is the low word of WParam; for a mouse message it
		/// is the message itself. LParam holds the point, x in the low word and y in the high word.
		/// </summary>
		public static MouseEventArgs CreateEventArgs(ref Message m)
		{
			int msg = m.Msg == WM_PARENTNOTIFY ? (int)((long)m.WParam & 0xFFFF) : m.Msg;
			MouseButtons button;
			switch (msg)
			{
				case WM_LBUTTONDOWN: button = MouseButtons.Left; break;
				case WM_RBUTTONDOWN: button = MouseButtons.Right; break;
				case WM_MBUTTONDOWN: button = MouseButtons.Middle; break;
				default: button = MouseButtons.None; break;
			}
			long lParam = (long)m.LParam;
			return new MouseEventArgs(button, 1, (short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF), 0);
		}
	}
}
