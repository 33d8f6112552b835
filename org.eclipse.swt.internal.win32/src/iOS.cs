/*
 * Bridges managed code to Win32 calls in user32 and kernel32, with every handle, pointer and
 * address carried as a 64-bit long. Bind turns an instance method taking zero to five long
 * arguments into a native stdcall function pointer: it wraps the method so an exception yields a
 * fixed error value, and it keeps the delegate in a static table keyed by that pointer until
 * Unbind removes it. Each public class such as SIZE, RECT, TVITEM or NMHDR is the object callers
 * fill in, and each has a sequential struct twin. The wrapper methods build the twin from the
 * object, pass it by ref to native code, and copy the result back with `to`. The MoveMemory
 * overloads move bytes between native addresses and managed arrays or structs.
 */
using RealCopy = java.lang.System;
using java.lang;
using org.eclipse.swt.@internal.win32;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;
using java.io;

namespace org.eclipse.swt.@internal.win32
{
	/// <summary>
	/// Static entry point for the native calls, callback binding and memory copies; it holds no
	/// per-instance state.
	/// </summary>
	public class iOS : java.lang.Object {
		
		/// <summary>
		/// Maps each function pointer returned by Bind to the delegate behind it, so the delegate
		/// stays reachable and is not collected while native code may still call the pointer. Bind
		/// and Unbind both lock this dictionary before touching it.
		/// </summary>
		static Dictionary<long,object> liveDelegates = new Dictionary<long, object>();
		
		/// <summary>
		/// The six delegate types func0 to func5 differ only in arity, and every argument and
		/// return value is a long, so Bind can select one by argument count alone.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.StdCall)]
			delegate long func0 ();
		
		[UnmanagedFunctionPointer (CallingConvention.StdCall)]
			delegate long func1 (long x1);
		
		[UnmanagedFunctionPointer (CallingConvention.StdCall)]
			delegate long func2 (long x1, long x2);
		
		[UnmanagedFunctionPointer (CallingConvention.StdCall)]
			delegate long func3 (long x1, long x2, long x3);
		
		[UnmanagedFunctionPointer (CallingConvention.StdCall)]
			delegate long func4 (long x1, long x2, long x3, long x4);
		
		[UnmanagedFunctionPointer (CallingConvention.StdCall)]
			delegate long func5 (long x1, long x2, long x3, long x4, long x5);

		/// <summary>
		/// Holds one bound delegate plus the value to return if that delegate throws. Each
		/// constructor sets exactly one of the func fields, and the matching HandleN method is the
		/// only one meant to be called. Keeping exceptions inside managed code stops them from
		/// reaching the native caller of the function pointer.
		/// </summary>
		class DelegateWrapper
		{
			/// <summary>
			/// Returned by every HandleN whenever the wrapped call throws.
			/// </summary>
			long _errRes;
			func0 _func0;
			func1 _func1;
			func2 _func2;
			func3 _func3;
			func4 _func4;
			func5 _func5;

			public DelegateWrapper (func0 func, long errRes) {
				this._func0 = func;
				this._errRes = errRes;
			}

			public DelegateWrapper (func1 func, long errRes) {
				this._func1 = func;
				this._errRes = errRes;
			}

			public DelegateWrapper (func2 func, long errRes) {
				this._func2 = func;
				this._errRes = errRes;
			}

			public DelegateWrapper (func3 func, long errRes) {
				this._func3 = func;
				this._errRes = errRes;
			}

			public DelegateWrapper (func4 func, long errRes) {
				this._func4 = func;
				this._errRes = errRes;
			}
			public DelegateWrapper (func5 func, long errRes) {
				this._func5 = func;
				this._errRes = errRes;
			}
		
			/// <summary>
			/// Calling a HandleN whose func field was never set raises NullReferenceException,
			/// which the catch turns into _errRes. Bind always pairs each constructor with its
			/// matching handler.
			/// </summary>
			public long Handle0 ()
			{
				try {
					return _func0 ();
				} catch (System.Exception v) {
					Log (v);
					return _errRes;
				}
			}

			public long Handle1 (long arg1)
			{
				try {
					return _func1 (arg1);
				} catch (System.Exception v) {
					Log (v);
					return _errRes;
				}
			}

			public long Handle2 (long arg1, long arg2)
			{
				try {
					return _func2 (arg1, arg2);
				} catch (System.Exception v) {
					Log (v);
					return _errRes;
				}
			}

			public long Handle3 (long arg1, long arg2, long arg3)
			{
				try {
					return _func3 (arg1, arg2, arg3);
				} catch (System.Exception v) {
					Log (v);
					return _errRes;
				}
			}

			public long Handle4 (long arg1, long arg2, long arg3, long arg4)
			{
				try {
					return _func4 (arg1, arg2, arg3, arg4);
				} catch (System.Exception v) {
					Log (v);
					return _errRes;
				}
			}

			public long Handle5 (long arg1, long arg2, long arg3, long arg4, long arg5)
			{
				try {
					return _func5 (arg1, arg2, arg3, arg4, arg5);
				} catch (System.Exception v) {
					Log (v);
					return _errRes;
				}
			}
		}
		
		/// <summary>
		/// Raw copy of size bytes between two native addresses; the overloads below reuse the same
		/// entry point with ref struct parameters.
		/// </summary>
		[DllImport ("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		public static extern long MoveMemory (long to, long from, int size);

		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		public static extern long GetProp (long hWnd, long propName);

		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		public static extern long CallWindowProc (long lpPrevWndFunc, long hWnd, int Msg, long wParam, long lParam);

		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		public static extern long DefWindowProc (long hWnd, int Msg, long wParam, long lParam);		

		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		public static extern long SendMessage (long hWnd, int Msg, long wParam, long lParam);

		/// <summary>
		/// Private ref overloads: the struct is passed by reference, so native code reads and
		/// writes the caller's struct in place. The public SIZE and RECT overloads below call
		/// these.
		/// </summary>
		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		private static extern long SendMessage (long hWnd, int Msg, long wParam, ref iSIZE lParam);

		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		private static extern long SendMessage (long hWnd, int Msg, long wParam, ref iRECT lParam);
					
		/// <summary>
		/// Has an empty body, so exceptions caught by DelegateWrapper leave no record.
		/// </summary>
		public static void Log (System.Exception e)
		{
		}

		/// <summary>
		/// Unbind the specified delegate.
		/// </summary>
		/// <param name='del'>
		/// Delegate.
		/// </param>
		/// <returns>
		/// True if the delegate was registered. False otherwise.
		/// </returns>
		public static bool Unbind (long del)
		{
			// Same lock as Bind, so a removal cannot interleave with an insert. Returns false for
			// a pointer that was never bound or was already removed. After removal the delegate
			// may be collected, so native code must stop calling that pointer.
			lock (liveDelegates) {
				if (liveDelegates.ContainsKey (del)) {
					liveDelegates.Remove (del);
					return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// Example: Bind(obj, "m", 2, -1) looks up an instance method m(long, long) on obj's class
		/// or its base classes, wraps it so an exception returns -1, and returns its native
		/// pointer. It returns 0 when argCount is outside 0..5 or no matching method exists, and a
		/// null obj throws at GetType.
		/// </summary>
		public static long Bind (object obj, string methodName, int argCount, long errorRes)
		{
			Type dele;
			switch (argCount) {
			case 0: dele = typeof (func0); break;
			case 1: dele = typeof (func1); break;
			case 2: dele = typeof (func2); break;
			case 3: dele = typeof (func3); break;
			case 4: dele = typeof (func4); break;
			case 5: dele = typeof (func5); break;
			default: return 0;
			}

			// The parameter list is argCount longs, so GetMethod matches only a method with
			// exactly that many long parameters, never an overload with other types.
			Type[] ts = new Type [argCount];
			for (int i = 0; i < argCount; i++)
				ts [i] = typeof (long);
			System.Reflection.MethodInfo method = null;
			// The method may be declared, privately too, on a base class of obj's class.
			for (Type type = obj.GetType (); method == null && type != null; type = type.BaseType)
				method = type.GetMethod (methodName,
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.NonPublic, null,
				ts, null);
			// Zero signals failure to callers, just like an out-of-range argument count.
			if (method == null)
				return 0;

			// Passing false for throwOnBindFailure makes CreateDelegate return null instead of
			// throwing, for example when the method's return type is not long.
			var delegateObj = Delegate.CreateDelegate (dele, obj, method, false);
			if (delegateObj == null)
				return 0;

			// Replaces the direct delegate with one that targets the wrapper's handler. The
			// registered delegate therefore keeps both the wrapper and the inner delegate alive.
			switch (argCount) {
			case 0:
				delegateObj = new func0 (new DelegateWrapper ((func0)delegateObj, errorRes).Handle0);
				break;
			case 1:
				delegateObj = new func1 (new DelegateWrapper ((func1)delegateObj, errorRes).Handle1);
				break;
			case 2:
				delegateObj = new func2 (new DelegateWrapper ((func2)delegateObj, errorRes).Handle2);
				break;
			case 3:
				delegateObj = new func3 (new DelegateWrapper ((func3)delegateObj, errorRes).Handle3);
				break;
			case 4:
				delegateObj = new func4 (new DelegateWrapper ((func4)delegateObj, errorRes).Handle4);
				break;
			case 5:
				delegateObj = new func5 (new DelegateWrapper ((func5)delegateObj, errorRes).Handle5);
				break;
			default:
				return 0;
			}

			// The pointer comes from the wrapping delegate, not the raw method delegate. Storing
			// under this key means a later Unbind(res) finds it, and a repeated key simply
			// overwrites the older entry.
			long res = (long)Marshal.GetFunctionPointerForDelegate (delegateObj);
			if (res != 0) {
				lock (liveDelegates) {
					liveDelegates [res] = delegateObj;
				}
			}
			return res;
		}
		
        /// <summary>
        /// Returns the COM task memory address as a long; release it with CoTaskMemFree.
        /// </summary>
        public static long CoTaskMemAlloc(int cb)
        {
        	return (long)Marshal.AllocCoTaskMem(cb);
        }
        
		public static void CoTaskMemFree(long pv)
		{
			Marshal.FreeCoTaskMem((global::System.IntPtr)pv);
		}
		
        /// <summary>
        /// In every array overload size is a byte count, converted to an element count by dividing
        /// by the element width, and copying always starts at array index 0. Example: size 10 into
        /// a char[] copies 5 chars, and size 7 into an int[] copies 1 int, because 7 / 4 truncates.
        /// </summary>
        public static void MoveMemory(byte[] to, long from, int size) {
        	Marshal.Copy ((IntPtr) from, to, 0, size);
        }

        public static void MoveMemory(long to, byte[] from, int size) {
        	Marshal.Copy (from, 0, (IntPtr) to, size);
        }
		
        public static void MoveMemory(char[] to, long from, int size) {
        	Marshal.Copy ((IntPtr) from, to, 0, size / 2);
        }

        public static void MoveMemory(long to, char[] from, int size) {
        	Marshal.Copy (from, 0, (IntPtr) to, size / 2);
        }
		
        public static void MoveMemory(short[] to, long from, int size) {
        	Marshal.Copy ((IntPtr) from, to, 0, size / 2);
        }
		
        public static void MoveMemory(long to, short[] from, int size) {
        	Marshal.Copy (from, 0, (IntPtr) to, size / 2);
        }
		
        public static void MoveMemory(int[] to, long from, int size) {
        	Marshal.Copy ((IntPtr) from, to, 0, size / 4);
        }
		
        public static void MoveMemory(long to, int[] from, int size) {
        	Marshal.Copy (from, 0, (IntPtr) to, size / 4);
        }
		
        public static void MoveMemory(long[] to, long from, int size) {
        	Marshal.Copy ((IntPtr) from, to, 0, size / 8);
        }
		
        public static void MoveMemory(long to, long[] from, int size) {
        	Marshal.Copy (from, 0, (IntPtr) to, size / 8);
        }

		//SIZE
		public static long SendMessage (long hWnd, int Msg, long wParam, SIZE lParam)
        {
			// The copy in, call, copy back sequence lets the native side both read the caller's
			// SIZE and write results into it, even though SIZE is a class and not a blittable
			// struct.
			iSIZE iso = new iSIZE (lParam);
			long res = SendMessage (hWnd, Msg, wParam, ref iso);
			iso.to (lParam);
			return res;
		}

		//RECT
		public static long SendMessage (long hWnd, int Msg, long wParam, RECT lParam)
        {
			// Same round trip as SIZE: all four fields go in, and whatever the message wrote comes
			// back into lParam.
			iRECT iso = new iRECT (lParam);
			long res = SendMessage (hWnd, Msg, wParam, ref iso);
			iso.to (lParam);
			return res;
		}
		//SCROLLINFO
		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool GetScrollInfo (long hwnd, int flags, ref iSCROLLINFO info);

		/// <summary>
		/// Every field, cbSize and fMask included, is copied into the struct, so the caller's
		/// values reach native code unchanged. The filled fields are then copied back into info.
		/// </summary>
		public static bool GetScrollInfo (long hwnd, int flags, SCROLLINFO info)
        {
			iSCROLLINFO iso = new iSCROLLINFO (info);
			bool res = GetScrollInfo (hwnd, flags, ref iso);
			iso.to (info);
			return res;
		}

		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool SetScrollInfo (long hwnd, int flags, ref iSCROLLINFO info, bool fRedraw);

		/// <summary>
		/// Copies info back after the call as well, so any fields the native side changed are
		/// visible to the caller.
		/// </summary>
		public static bool SetScrollInfo (long hwnd, int flags, SCROLLINFO info, bool fRedraw)
        {
			iSCROLLINFO iso = new iSCROLLINFO (info);
			bool res = SetScrollInfo (hwnd, flags, ref iso, fRedraw);
			iso.to (info);
			return res;
		}

		//NMHDR
		[DllImport ("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		private static extern long MoveMemory (ref iNMHDR to, long from, int size);

		/// <summary>
		/// The struct starts zeroed and is overwritten with size bytes from the address. size must
		/// not exceed NMHDR.sizeof, or the copy runs past the struct.
		/// </summary>
		public static void MoveMemory (NMHDR to, long from, int size)
        {
			iNMHDR iso = new iNMHDR ();
			MoveMemory (ref iso, from, size);
			iso.to (to);
		}

		//NMTVDISPINFO
		[DllImport ("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		private static extern long MoveMemory (ref iNMTVDISPINFO to, long from, int size);

		public static void MoveMemory (NMTVDISPINFO to, long from, int size)
        {
			// Reads a native NMTVDISPINFO into a zeroed struct, then copies it field by field into
			// the managed object.
			iNMTVDISPINFO iso = new iNMTVDISPINFO ();
			MoveMemory (ref iso, from, size);
			iso.to (to);
		}

		[DllImport ("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		private static extern long MoveMemory (long to, ref iNMTVDISPINFO from, int size);

		/// <summary>
		/// Writes the object's fields to native memory at to; pad1 is written as 0.
		/// </summary>
		public static void MoveMemory (long to, NMTVDISPINFO from, int size)
        {
			iNMTVDISPINFO iso = new iNMTVDISPINFO (from);
			MoveMemory (to, ref iso, size);
		}

		// TVITEM
		[DllImport ("user32.dll", CharSet = CharSet.Auto)]
		private static extern long SendMessage (long hWnd, int Msg, long wParam, ref iTVITEM lParam);

		public static long SendMessage (long hWnd, int Msg, long wParam, TVITEM lParam)
        {
			// Same round trip as the SIZE and RECT overloads, copying all ten fields in and back.
			iTVITEM iso = new iTVITEM (lParam);
			long res = SendMessage (hWnd, Msg, wParam, ref iso);
			iso.to (lParam);
			return res;
		}
		
		//NMTVCUSTOMDRAW
		[DllImport ("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		private static extern long MoveMemory (ref iNMTVCUSTOMDRAW to, long from, int size);

		public static void MoveMemory (NMTVCUSTOMDRAW to, long from, int size)
        {
			// Reads a native tree custom-draw block into the object; size must not exceed
			// NMTVCUSTOMDRAW.sizeof.
			iNMTVCUSTOMDRAW iso = new iNMTVCUSTOMDRAW ();
			MoveMemory (ref iso, from, size);
			iso.to (to);
		}

		[DllImport ("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		private static extern long MoveMemory (long to, ref iNMTVCUSTOMDRAW from, int size);

		public static void MoveMemory (long to, NMTVCUSTOMDRAW from, int size)
        {
			// Writes the object's fields back to native memory, for example after colours have
			// been changed.
			iNMTVCUSTOMDRAW iso = new iNMTVCUSTOMDRAW (from);
			MoveMemory (to, ref iso, size);
		}
		const int TV_FIRST = 0x1100;
		/// <summary>
		/// Evaluates to 0x1100 + 4 = 0x1104.
		/// </summary>
		const int TVM_GETITEMRECT = TV_FIRST + 4;

		/// <summary>
		/// The message takes the item handle inside the RECT itself, so the handle is packed into
		/// prc first, and native code overwrites prc with the rectangle. Returns true when
		/// SendMessage returns nonzero.
		/// </summary>
		public static bool TreeView_GetItemRect (long hwndTV, long hitem, RECT prc, bool fItemRect)
        {
			ComCtlSetPtr (hitem, prc);
			return iOS.SendMessage (hwndTV, TVM_GETITEMRECT, fItemRect ? 1 : 0, prc) != 0;
		}

		/// <summary>
		/// This int overload stores the value in left only.
		/// </summary>
		static void ComCtlSetPtr (int val, RECT res)
		{
			res.left = val;
		}

		/// <summary>
		/// Splits a 64-bit value across two ints: low 32 bits to left, high 32 bits to top.
		/// Example: 0x0000000100000020 gives left 0x20 and top 1, matching the little-endian byte
		/// order of the first 8 bytes of the rect.
		/// </summary>
		static void ComCtlSetPtr (long val, RECT res)
		{
			res.left = (int)val;
			res.top = (int)(val >> 32);
		}
	}
	
	public class SIZE : java.lang.Object {
		public int cx;
		public int cy;
		
		/// <summary>
		/// The marshaled size of iSIZE is two ints, 8 bytes.
		/// </summary>
		public static readonly int @sizeof = Marshal.SizeOf (typeof(iSIZE));
	}
	
	/// <summary>
	/// Field order must match the native layout because of LayoutKind.Sequential; reordering the
	/// fields changes the offsets native code sees.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	struct iSIZE
	{
		public int cx;
		public int cy;

		public iSIZE (SIZE s)
		{
			this.cx = s.cx;
			this.cy = s.cy;
		}

		public void to (SIZE d)
		{
			d.cx = this.cx;
			d.cy = this.cy;
		}
	}		
	
	public class RECT : java.lang.Object {
		public int left;
		public int top;
		public int right;
		public int bottom;
		public static readonly int @sizeof = Marshal.SizeOf (typeof(iRECT));
	}
	
	[System.Serializable]
	[StructLayout (LayoutKind.Sequential)]
	struct iRECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public iRECT (RECT s)
		{
			this.left = s.left;
			this.top = s.top;
			this.right = s.right;
			this.bottom = s.bottom;
		}

		public void to (RECT d)
		{
			d.left = this.left;
			d.top = this.top;
			d.right = this.right;
			d.bottom = this.bottom;
		}
	}		
	
	/// <summary>
	/// Managed-side tree item; its marshaled twin is iTVITEM.
	/// </summary>
	public class TVITEM : java.lang.Object {
		public int mask;
		public long hItem;
		public int state;
		public int stateMask;
		public long pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public long lParam;

		/// <summary>
		/// Sequential layout aligns each long to 8 bytes, giving offsets 0 (mask), 8 (hItem), 16
		/// and 20, 24 (pszText), 32 to 44, and 48 (lParam), for a size of 56.
		/// </summary>
		public static readonly int @sizeof = Marshal.SizeOf (typeof(iTVITEM));
	}

	[StructLayout (LayoutKind.Sequential)]
	struct iTVITEM
	{
		public int mask;
		public long hItem;
		public int state;
		public int stateMask;
		public long pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public long lParam;

		public iTVITEM (TVITEM s)
		{
			this.mask = s.mask;
			this.hItem = s.hItem;
			this.state = s.state;
			this.stateMask = s.stateMask;
			this.pszText = s.pszText;
			this.cchTextMax = s.cchTextMax;
			this.iImage = s.iImage;
			this.iSelectedImage = s.iSelectedImage;
			this.cChildren = s.cChildren;
			this.lParam = s.lParam;
		}

		public void to (TVITEM d)
		{
			d.mask = this.mask;
			d.hItem = this.hItem;
			d.state = this.state;
			d.stateMask = this.stateMask;
			d.pszText = this.pszText;
			d.cchTextMax = this.cchTextMax;
			d.iImage = this.iImage;
			d.iSelectedImage = this.iSelectedImage;
			d.cChildren = this.cChildren;
			d.lParam = this.lParam;
		}
	}		
	
	/// <summary>
	/// cbSize travels with the other fields, so callers set it, typically to SCROLLINFO.sizeof,
	/// before a scroll-info call.
	/// </summary>
	public class SCROLLINFO : java.lang.Object {
		public int cbSize;
		public int fMask;
		public int nMin;
		public int nMax;
		public int nPage;
		public int nPos;
		public int nTrackPos;
		public static readonly int @sizeof = Marshal.SizeOf (typeof(iSCROLLINFO));
	}

	[StructLayout (LayoutKind.Sequential)]
	public struct iSCROLLINFO
	{
		public int cbSize;
		public int fMask;
		public int nMin;
		public int nMax;
		public int nPage;
		public int nPos;
		public int nTrackPos;

		public iSCROLLINFO (SCROLLINFO s)
		{
			this.cbSize = s.cbSize;
			this.fMask = s.fMask;
			this.nMin = s.nMin;
			this.nMax = s.nMax;
			this.nPage = s.nPage;
			this.nPos = s.nPos;
			this.nTrackPos = s.nTrackPos;
		}

		public void to (SCROLLINFO d)
		{
			d.cbSize = this.cbSize;
			d.fMask = this.fMask;
			d.nMin = this.nMin;
			d.nMax = this.nMax;
			d.nPage = this.nPage;
			d.nPos = this.nPos;
			d.nTrackPos = this.nTrackPos;
		}
	}		
	
	public class NMHDR : java.lang.Object {
		public long hwndFrom;
		public long idFrom;
		public int code;
		
		public static readonly int @sizeof = Marshal.SizeOf (typeof(iNMHDR));
	}

	/// <summary>
	/// Marshaled size is 8 + 8 + 4 rounded up to 8, which is 24 bytes.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	struct iNMHDR
	{
		public long hwndFrom;
		public long idFrom;
		public int code;

		public iNMHDR (NMHDR s)
		{
			this.hwndFrom = s.hwndFrom;
			this.idFrom = s.idFrom;
			this.code = s.code;
		}

		public void to (NMHDR d)
		{
			d.hwndFrom = this.hwndFrom;
			d.idFrom = this.idFrom;
			d.code = this.code;
		}
	}		
	
	/// <summary>
	/// Inherits the NMHDR header fields; `new` on sizeof hides the base value with the larger
	/// struct's size.
	/// </summary>
	public class NMTVDISPINFO : NMHDR {

		public int mask;
		public long hItem;
		public int state;
		public int stateMask;
		public long pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public long lParam;

		public static readonly new int @sizeof = Marshal.SizeOf (typeof(iNMTVDISPINFO));
	}

	[StructLayout (LayoutKind.Sequential)]
	struct iNMTVDISPINFO
	{
		public long hwndFrom;
		public long idFrom;
		public int code;
		/// <summary>
		/// pad1 fills the four bytes after code, so mask begins at offset 24, which is iNMHDR's own
		/// marshaled size. Without it, mask would start at 20 and every later field would shift.
		/// </summary>
		public int pad1;
		public int mask;
		public long hItem;
		public int state;
		public int stateMask;
		public long pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public long lParam;

		public iNMTVDISPINFO (NMTVDISPINFO s)
		{
			this.hwndFrom = s.hwndFrom;
			this.idFrom = s.idFrom;
			this.code = s.code;
			pad1 = 0;
			this.mask = s.mask;
			this.hItem = s.hItem;
			this.state = s.state;
			this.stateMask = s.stateMask;
			this.pszText = s.pszText;
			this.cchTextMax = s.cchTextMax;
			this.iImage = s.iImage;
			this.iSelectedImage = s.iSelectedImage;
			this.cChildren = s.cChildren;
			this.lParam = s.lParam;
		}

		/// <summary>
		/// pad1 has no counterpart in the managed class, so it is not copied back.
		/// </summary>
		public void to (NMTVDISPINFO d)
		{
			d.hwndFrom = this.hwndFrom;
			d.idFrom = this.idFrom;
			d.code = this.code;
			d.mask = this.mask;
			d.hItem = this.hItem;
			d.state = this.state;
			d.stateMask = this.stateMask;
			d.pszText = this.pszText;
			d.cchTextMax = this.cchTextMax;
			d.iImage = this.iImage;
			d.iSelectedImage = this.iSelectedImage;
			d.cChildren = this.cChildren;
			d.lParam = this.lParam;
		}
	}		
	
	public class NMCUSTOMDRAW : NMHDR {
		public int dwDrawStage;
		public long hdc;
		public int left;
		public int top;
		public int right;
		public int bottom;
		public long dwItemSpec;
		public int uItemState;
		public long lItemlParam;

		public static readonly new int @sizeof = Marshal.SizeOf (typeof(iNMCUSTOMDRAW));
	}

	[StructLayout (LayoutKind.Sequential)]
	struct iNMCUSTOMDRAW
	{
		public long hwndFrom;
		public long idFrom;
		public int code;
		/// <summary>
		/// Same header padding as iNMTVDISPINFO, placing dwDrawStage at offset 24 after the
		/// embedded header.
		/// </summary>
		public int pad1;
		public int dwDrawStage;
		public long hdc;
		public int left;
		public int top;
		public int right;
		public int bottom;
		public long dwItemSpec;
		public int uItemState;
		public long lItemlParam;

		public iNMCUSTOMDRAW (NMCUSTOMDRAW s)
		{
			this.hwndFrom = s.hwndFrom;
			this.idFrom = s.idFrom;
			this.code = s.code;
			pad1 = 0;
			this.dwDrawStage = s.dwDrawStage;
			this.hdc = s.hdc;
			this.left = s.left;
			this.top = s.top;
			this.right = s.right;
			this.bottom = s.bottom;
			this.dwItemSpec = s.dwItemSpec;
			this.uItemState = s.uItemState;
			this.lItemlParam = s.lItemlParam;
		}

		public void to (NMCUSTOMDRAW d)
		{
			d.hwndFrom = this.hwndFrom;
			d.idFrom = this.idFrom;
			d.code = this.code;
			d.dwDrawStage = this.dwDrawStage;
			d.hdc = this.hdc;
			d.left = this.left;
			d.top = this.top;
			d.right = this.right;
			d.bottom = this.bottom;
			d.dwItemSpec = this.dwItemSpec;
			d.uItemState = this.uItemState;
			d.lItemlParam = this.lItemlParam;
		}
	}		
	
	/// <summary>
	/// Extends the custom-draw fields with colours and level; the struct twin repeats all inherited
	/// fields in the same order.
	/// </summary>
	public class NMTVCUSTOMDRAW : NMCUSTOMDRAW {

		public int clrText;
		public int clrTextBk;
		public int iLevel;

		public static readonly new int @sizeof = Marshal.SizeOf (typeof(iNMTVCUSTOMDRAW));
	}

	[StructLayout (LayoutKind.Sequential)]
	struct iNMTVCUSTOMDRAW
	{
		public long hwndFrom;
		public long idFrom;
		public int code;
		/// <summary>
		/// Keeps the same header padding so the shared prefix lines up with iNMCUSTOMDRAW, and
		/// clrText follows lItemlParam.
		/// </summary>
		public int pad1;
		public int dwDrawStage;
		public long hdc;
		public int left;
		public int top;
		public int right;
		public int bottom;
		public long dwItemSpec;
		public int uItemState;
		public long lItemlParam;
		public int clrText;
		public int clrTextBk;
		public int iLevel;

		public iNMTVCUSTOMDRAW (NMTVCUSTOMDRAW s)
		{
			this.hwndFrom = s.hwndFrom;
			this.idFrom = s.idFrom;
			this.code = s.code;
			pad1 = 0;
			this.dwDrawStage = s.dwDrawStage;
			this.hdc = s.hdc;
			this.left = s.left;
			this.top = s.top;
			this.right = s.right;
			this.bottom = s.bottom;
			this.dwItemSpec = s.dwItemSpec;
			this.uItemState = s.uItemState;
			this.lItemlParam = s.lItemlParam;
			this.clrText = s.clrText;
			this.clrTextBk = s.clrTextBk;
			this.iLevel = s.iLevel;
		}

		public void to (NMTVCUSTOMDRAW d)
		{
			d.hwndFrom = this.hwndFrom;
			d.idFrom = this.idFrom;
			d.code = this.code;
			d.dwDrawStage = this.dwDrawStage;
			d.hdc = this.hdc;
			d.left = this.left;
			d.top = this.top;
			d.right = this.right;
			d.bottom = this.bottom;
			d.dwItemSpec = this.dwItemSpec;
			d.uItemState = this.uItemState;
			d.lItemlParam = this.lItemlParam;
			d.clrText = this.clrText;
			d.clrTextBk = this.clrTextBk;
			d.iLevel = this.iLevel;
		}
	}		
}
