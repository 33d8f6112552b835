using System;
using System.Windows.Forms;

namespace Daltedor.Utils
{
	/// <summary>
	/// Lets a raw window handle serve as the owner of a form or message box.
	/// </summary>
	public class Win32WindowWrapper : IWin32Window
	{
		private readonly IntPtr _handle;

		public Win32WindowWrapper(IntPtr handle)
		{
			_handle = handle;
		}

		public IntPtr Handle
		{
			get { return _handle; }
		}
	}
}
