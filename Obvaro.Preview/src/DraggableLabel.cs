using System;
using System.Windows.Forms;

namespace Obvaro.Preview
{
	/// <summary>
	/// A label the window can be dragged by: it lets hit-testing fall through to its parent,
	/// which reports its client area as the caption.
	/// </summary>
	public class DraggableLabel : Label
	{
		private const int WM_NCHITTEST = 0x84;
		private const int HTTRANSPARENT = -1;

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_NCHITTEST)
			{
				m.Result = (IntPtr)HTTRANSPARENT;
				return;
			}
			base.WndProc(ref m);
		}
	}
}
