/*
 * A LinkLabel that lets Win32Utils.HandleSetCursor, given IDC_HAND, claim messages before default
 * handling.
 */
using System.Windows.Forms;
using Daltedor.Native;

namespace Daltedor.Windows.Forms
{
	public class LinkLabelEx : LinkLabel
	{
		private const int IDC_HAND = 32649;

		protected override void WndProc(ref Message m)
		{
			if (Win32Utils.HandleSetCursor(ref m, IDC_HAND)) return;
			base.WndProc(ref m);
		}
	}
}
