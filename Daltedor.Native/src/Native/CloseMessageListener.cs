using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Daltedor.Native {
	public class CloseMessageListener : HiddenNativeWindow {
		public event EventHandler Close;

		private void OnClose(EventArgs e){
			EventHandler close = Close;
			if (close != null)
				close(this, e);
		}

		/// <summary>
		/// WM_SETTEXT with exactly "Daltedor" raises Close. The message still goes to base handling,
		/// so the text is also set.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
#pragma warning disable 612, 618
			if (m.Msg == Win32.WM_SETTEXT)
			{
				string msg = Marshal.PtrToStringAuto(m.LParam);
				if (msg == "Daltedor")
					OnClose(EventArgs.Empty);
			} 
#pragma warning restore 612, 618

			base.WndProc(ref m);
		 }

	}
}
