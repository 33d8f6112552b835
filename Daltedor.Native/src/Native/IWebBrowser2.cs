using System.Runtime.InteropServices;

namespace Daltedor.Native
{
	/// <summary>
	/// The IE browser object's automation interface, late bound through IDispatch like the
	/// interfaces in IKnockOff, so only the properties read are declared.
	/// </summary>
	[ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWebBrowser2
	{
		[DispId(200)]
		object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		[DispId(203)]
		object Document { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
	}
}
