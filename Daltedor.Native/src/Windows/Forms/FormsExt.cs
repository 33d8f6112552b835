/*
 * Run a delegate through a control's BeginInvoke or Invoke. The delayed form sleeps on another
 * thread and skips a control that was disposed in the meantime.
 */
using System.Threading;
using System.Windows.Forms;
using com.daltedor.utils;

namespace Daltedor.Windows.Forms
{
	public static class FormsExt
	{
		public static void BeginInvoke (this Control c, int delay, MethodInvoker m)
		{
			Localize.StartThread(() =>
			{
				Thread.Sleep(delay);
				if (!c.IsDisposed)
					c.BeginInvoke(m);
			});
		}

		public static void BeginInvoke(this Control c, MethodInvoker m)
		{
			c.BeginInvoke((System.Delegate)m);
		}

		public static void Invoke(this Control c, MethodInvoker m)
		{
			c.Invoke((System.Delegate)m);
		}
	}
}
