/*
 * Declares COM interop types for hosting a web browser: service lookup, OLE client site and window
 * access, authentication, the browser and HTML window event dispinterfaces, a document property,
 * and the host UI flag bits.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

// Versions of COM interfaces to use late binding of methods, simplifies the code
namespace Daltedor.Native
{
	[ComImport, Guid("6d5140c1-7436-11ce-8034-00aa006009fa"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	ComVisible(false)]
	public interface IServiceProvider
	{
		/// <summary>
		/// PreserveSig keeps the raw HRESULT as the int return instead of turning failures into
		/// exceptions, so callers must check it.
		/// </summary>
		[PreserveSig]
		int QueryService(ref Guid guidService, ref Guid riid, [Out] out IntPtr ppvObject);
	}

	/// <summary>
	/// For an IUnknown-based interface the vtable slots follow declaration order, so members must
	/// not be reordered, removed or inserted.
	/// </summary>
	[ComImport(), Guid("00000118-0000-0000-C000-000000000046"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface  IOleClientSite
	{
		void SaveObject();

		// dwAssign = OLEGetMonikerFlags, dwWhichMoniker = OLEWhichMondikerFlags
		void GetMoniker(UInt32 dwAssign, UInt32 dwWhichMoniker, object ppmk);

		void GetContainer(object ppContainer);
		void ShowObject();
		void OnShowWindow(bool fShow);
		void RequestNewObjectLayout();
	}


	[ComImport, Guid("00000114-0000-0000-C000-000000000046"), 
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface  IOleWindow
	{
		/// <summary>
		/// Each call demands permission to call unmanaged code from the callers on the stack under
		/// code access security.
		/// </summary>
		[SecurityPermission(
			SecurityAction.Demand,
			Flags = SecurityPermissionFlag.UnmanagedCode)]
		void GetWindow(out IntPtr hWnd);

		[SecurityPermission(
			SecurityAction.Demand,
			Flags = SecurityPermissionFlag.UnmanagedCode)]
		void ContextSensitiveHelp([In, MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
	}


	[ComImport, Guid("79EAC9D0-BAF9-11CE-8C82-00AA004BA90B"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(false)]
	public interface IAuthenticate
	{

		/// <summary>
		/// Returns the HRESULT directly; the three pointers are passed by reference so the callee
		/// can write a window handle and string pointers back.
		/// </summary>
		[SecurityPermission(
			SecurityAction.Demand,
			Flags = SecurityPermissionFlag.UnmanagedCode)]
		[PreserveSig]
		[return: MarshalAs(UnmanagedType.I4)]
		int Authenticate(ref IntPtr phwnd, ref IntPtr pszUsername, ref IntPtr pszPassword);
	}

	[ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
	System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public interface DWebBrowserEvents2
	{

		/// <summary>
		/// Events are matched by dispatch ID, so only the IDs matter, not the order. Cancel is
		/// marshalled by reference as a VARIANT_BOOL, so setting it true is passed back to the
		/// event source.
		/// </summary>
		[DispId(0x111)]
		void NewWindow3(
			[In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp,
			[In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel,
			UInt32 dwFlags, [MarshalAs(UnmanagedType.BStr)] string bstrUrlContext,
			[MarshalAs(UnmanagedType.BStr)] string bstrUrl);

		[DispId(0xfc)]
		void NavigateComplete2([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

		[DispId(0x103)]
		void DocumentComplete([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);
	}

	[Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
	System.Runtime.InteropServices.TypeLibType((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
	public interface DispHTMLDocument
	{
		[DispId(1034)]
		object parentWindow {get;}
	}

	[ComImport, Guid("3050f625-98b5-11cf-bb82-00aa00bdce0b"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
	System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public interface DHTMLWindowEvents2 {
		/// <summary>
		/// Dispatch ID 1002 selects the window's error event; the bool return goes back to the
		/// event source.
		/// </summary>
		[DispId(1002)]
		bool onerror(string description, string url, int line);
	}

	/// <summary>
	/// Single-bit flags for the browser host's UI options, combined with |; for example NO3DBORDER
	/// | SCROLL_NO gives 0x0C.
	/// </summary>
	[Flags]
	public enum HostUIFlags : int
	{
		DIALOG = 0x00000001,
		DISABLE_HELP_MENU = 0x00000002,
		NO3DBORDER = 0x00000004,
		SCROLL_NO = 0x00000008,
		DISABLE_SCRIPT_INACTIVE = 0x00000010,
		OPENNEWWIN = 0x00000020,
		DISABLE_OFFSCREEN = 0x00000040,
		FLAT_SCROLLBAR = 0x00000080,
		DIV_BLOCKDEFAULT = 0x00000100,
		ACTIVATE_CLIENTHIT_ONLY = 0x00000200,
		OVERRIDEBEHAVIORFACTORY = 0x00000400,
		CODEPAGELINKEDFONTS = 0x00000800,
		URL_ENCODING_DISABLE_UTF8 = 0x00001000,
		URL_ENCODING_ENABLE_UTF8 = 0x00002000,
		ENABLE_FORMS_AUTOCOMPLETE = 0x00004000,
		ENABLE_INPLACE_NAVIGATION = 0x00010000,
		IME_ENABLE_RECONVERSION = 0x00020000,
		THEME = 0x00040000,
		NOTHEME = 0x00080000,
		NOPICS = 0x00100000,
		NO3DOUTERBORDER = 0x00200000,
		DISABLE_EDIT_NS_FIXUP = 0x00400000,
		LOCAL_MACHINE_ACCESS_CHECK = 0x00800000,
		DISABLE_UNTRUSTEDPROTOCOL = 0x01000000,
		HOST_NAVIGATES = 0x02000000,
		ENABLE_REDIRECT_NOTIFICATION = 0x04000000,
		USE_WINDOWLESS_SELECTCONTROL = 0x08000000,
		USE_WINDOWED_SELECTCONTROL = 0x10000000,
		ENABLE_ACTIVEX_INACTIVATE_MODE = 0x20000000,
		DPI_AWARE = 0x40000000
	}
}
