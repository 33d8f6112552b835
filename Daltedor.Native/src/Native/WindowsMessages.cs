namespace Daltedor.Native
{
	/// <summary>
	/// Window message ids, for switching on Message.Msg and for Send/PostMessage.
	/// </summary>
	public enum WindowsMessages
	{
		WM_CREATE = 0x0001,
		WM_SIZE = 0x0005,
		WM_ACTIVATE = 0x0006,
		SETFOCUS = 0x0007,
		WM_SETREDRAW = 0x000B,
		WM_SETTEXT = 0x000C,
		WM_SHOWWINDOW = 0x0018,
		WM_WINDOWPOSCHANGING = 0x0046,
		WM_WINDOWPOSCHANGED = 0x0047,
		WM_COPYDATA = 0x004A,
		WM_NCHITTEST = 0x0084,
		NCPAINT = 0x0085,
		WM_KEYDOWN = 0x0100,
		WM_CHAR = 0x0102,
		WM_SYSKEYDOWN = 0x0104,
		WM_SYSCHAR = 0x0106,
		WM_KILLFOCUS = 0x0008
	}
}
