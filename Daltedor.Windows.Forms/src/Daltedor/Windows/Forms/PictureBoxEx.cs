using System.Windows.Forms;
using Daltedor.Native;

namespace Daltedor.Windows.Forms
{
	/// <summary>
	/// A picture that acts as a link: it shows the system hand cursor, like LinkLabelEx.
	/// </summary>
	public class PictureBoxEx : PictureBox
	{
		private const int IDC_HAND = 32649;

		protected override void WndProc(ref Message m)
		{
			if (Win32Utils.HandleSetCursor(ref m, IDC_HAND)) return;
			base.WndProc(ref m);
		}
	}
}
