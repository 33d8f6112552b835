/*
 * A COM-creatable user control whose window procedure raises NCPaint on non-client paint messages
 * and FocusIn on focus messages. It then passes every message on to the base handler. Its
 * background takes the app background colour at construction.
 */
namespace Daltedor.Harmony.OutlookSidebar
{
	using System;
	using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Daltedor.Native;
    using com.daltedor.utils.ui;

    [ComVisibleAttribute(true)]
	[ProgIdAttribute("Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx")]
	[GuidAttribute("3C79A70D-7D29-47bb-B879-EE38A0ECA18F")]
	public class TaskPaneSidebarAx : UserControl
	{
		public event EventHandler NCPaint;
		public event EventHandler FocusIn;

		public TaskPaneSidebarAx()
		{
            BackColor = ThemeUtils.GetAppBgColor();
		}

		protected override void WndProc(ref Message m)
		{
			switch ((WindowsMessages)m.Msg)
			{
				case WindowsMessages.NCPAINT:
					if (NCPaint != null)
						NCPaint(this, new EventArgs()); break;
				case WindowsMessages.SETFOCUS:
					if (FocusIn != null)
						FocusIn(this, new EventArgs()); break;
				default:
					break;
			}

			base.WndProc(ref m);
        }
	}
}
