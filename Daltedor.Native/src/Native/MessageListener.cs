/*
 * A window that receives string messages. WM_COPYDATA data is read as a null-terminated UTF-16
 * string and passed to OnMessage, and errors are logged rather than thrown.
 */
using System;
using log4net;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Daltedor.Native
{
	public abstract class MessageListener : HiddenNativeWindow
	{
		/// <summary>
		/// Separator splits message fields, and StringArraySeparator splits arrays packed into one
		/// field, so the two must differ.
		/// </summary>
		public const char Separator = '\xfff1';
		public const string StringArraySeparator = "\xfff0";
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public MessageListener(string name) : base(name) { }

		public static string ArrayToString(params string[] args) { return args != null ? String.Join(StringArraySeparator, args) : String.Empty; }

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == (int) WindowsMessages.WM_COPYDATA)
			{
				try
				{
					Win32.COPYDATASTRUCT s = Win32.PtrToStructure<Win32.COPYDATASTRUCT>(m.LParam);
					string source = Marshal.PtrToStringUni(s.lpData);
					// A null string stops here and skips the base handler.
					if (source == null) return;
					OnMessage(source);
				}
				catch (Exception E)
				{
					Log.Error("Failed processing message", E);
				}
			}
			base.WndProc(ref m);
		}

		protected abstract void OnMessage(string msg);
	}
}
