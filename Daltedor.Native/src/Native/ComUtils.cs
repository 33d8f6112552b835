/*
 * Adds and drops references on COM objects held by runtime callable wrappers, and logs each change
 * with its caller. RefAdd and RefRelease work on single objects or collections. RefDisposer
 * gathers objects through its constructor, AddComObject or RefSave, and releases them all on
 * Dispose. The static constructor reads two settings once: NoRelease, which turns off releasing,
 * and DeepStackTrace, which sets how many caller frames LogCaller writes.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using System.Runtime.InteropServices;
using Daltedor.Harmony.Config;
using Daltedor.Utils;

namespace Daltedor.Native
{
	public static class ComUtils
	{
		internal static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly bool NoRelease;
		private static readonly int StackTraceDepth;

		static ComUtils()
		{
			// Only a case-insensitive "True" turns off releasing; any other value keeps it on.
			NoRelease = bool.TrueString.Equals(RegistryManager.GetValue("ComUtils\\NoRelease", bool.FalseString), StringComparison.OrdinalIgnoreCase);
			// A missing or non-numeric value leaves the depth at 0, and LogCaller then writes only
			// the nearest caller.
			int.TryParse(RegistryManager.GetValue("ComUtils\\DeepStackTrace", "0"), out StackTraceDepth);
		}

		/// <summary>
		/// Marshal.Release at once drops the native reference that GetIUnknownForObject took, and
		/// the count it returns is logged. The object handed back comes from GetObjectForIUnknown.
		/// </summary>
		public static T RefAdd<T> (this T obj) where T : class
		{
			if (obj == null) return null; 
			IntPtr p = Marshal.GetIUnknownForObject(obj);
			T result = (T) Marshal.GetObjectForIUnknown(p);
			int i = Marshal.Release(p);
			LogCaller("AddRef", obj, i);
			return result;
		}

		/// <summary>
		/// These overloads call the objects' own AddRef and Release, and skip null arrays and null
		/// entries.
		/// </summary>
		public static T[] RefAdd<T>(T[] objs) where T : IObjectWithRefCount
		{
			if (objs == null) return objs;
			foreach(T obj in objs)
				if (obj != null) obj.AddRef();
			return objs;
		}

		public static void Release<T>(T[] objs) where T : IObjectWithRefCount
		{
			if (objs == null) return;
			foreach (T obj in objs)
				if (obj != null) obj.Release();
		}

		public static IntPtr GetHwnd(object obj)
		{
			IntPtr hwnd = IntPtr.Zero;
			if(obj is IOleWindow) ((IOleWindow)obj).GetWindow(out hwnd);
			// A host window that is a .NET window (the Outlook stand-in's) gives its handle.
			else if (obj is System.Windows.Forms.IWin32Window) hwnd = ((System.Windows.Forms.IWin32Window)obj).Handle;
			return hwnd;
		}

		[Obsolete("Use GetHwnd(object) instead")]
		public static IntPtr GetHwndFromOleWindowObject (object obj)
		{
			return GetHwnd(obj);
		}

		/// <summary>
		/// The finally block releases o even when func throws.
		/// </summary>
		public static TResult RefCallAndRelease<T, TResult>(this T o, Converter<T, TResult> func)
		{
			try
			{
				return func(o);
			}
			finally
			{
				o.RefRelease();
			}
		}

		/// <summary>
		/// Returns the wrapper's remaining count, or 0 for null and non-COM objects. When NoRelease
		/// skips releasing, it returns a fixed positive value.
		/// </summary>
		public static int RefRelease(this object o)
		{
			if (o == null) return 0;
			// A negative count is logged as an error with a stack trace and skips the debug caller
			// log.
			// Only COM objects are reference-counted; a managed object has nothing to release.
			int result = NoRelease ? 17 : Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0;
			if(result < 0)
			{
				StackTrace st = new StackTrace();
				Log.ErrorFormat("Negative ref-count. {0} 0x{1:X} = {2}.{3}{4}", o.GetType().Name, o.GetHashCode(), result, Environment.NewLine, st);
				return result;
			}
			return LogCaller("Releasing", o, result);
		}

		/// <summary>
		/// Returns references unchanged. Frames whose type name contains ComUtils or RefDisposer
		/// are skipped. The first other frame is written, then one more per DeepStackTrace step,
		/// each indented two spaces further. With depth 2, nl grows to base+2 and then base+4
		/// characters, and the check after the third frame stops the walk.
		/// </summary>
		internal static T LogCaller<T>(string action, object o, T references)
		{
			if (Log.IsDebugEnabled)
			{
				StackTrace st = new StackTrace();
				string skipType = typeof(ComUtils).FullName;
				string skipDisposer = typeof(RefDisposer).FullName;
				string s = String.Empty;
				string nl = Environment.NewLine;
				foreach (StackFrame frame in st.GetFrames())
				{
					MethodBase mb = frame.GetMethod();
					string type = mb.DeclaringType.FullName;
					if (type.Contains(skipType) || type.Contains(skipDisposer)) continue;
					s += String.Format("{0}.{1}. ", mb.DeclaringType.FullName, mb.Name);
					if (StackTraceDepth <= 0) break;
					s += nl;
					if (nl.Length >= Environment.NewLine.Length + 2*StackTraceDepth) break;
					nl += "  ";
				}
				Log.DebugFormat("{0} from {1}Number of references for object 0x{2:X} = {3}", action, s, o.GetHashCode(), references);
			}
			return references;
		}

		public static void RefRelease<T>(this IEnumerable<T> objects) where T : class
		{
			if (objects == null) return;
			foreach(T o in objects)
				RefRelease(o);
		}
	}

	public class RefDisposer<T>: IDisposable where T : class
	{
		readonly List<object> _comObjects;

		public RefDisposer(params T[] comObjects)
		{
			_comObjects = new List<object>(comObjects);
			if (ComUtils.Log.IsDebugEnabled)
				foreach(object o in _comObjects)
					if(o != null) ComUtils.LogCaller("ComDisposer.Create", o, "unknown");
		}

		//Save the pointer if needed later (e.g. IEnumIDList is required to be used in "Transfer" that releases it).
		public T Item
		{
			get
			{
				return _comObjects.Count > 0 ? (T) _comObjects[0] : default(T);
			}
		}

		public void Dispose()
		{
			// A List<object> binds to the IEnumerable overload, so each stored object is released
			// once.
			ComUtils.RefRelease(_comObjects);
		}

		/// <summary>
		/// Null is not stored. Returning the argument lets a call result be saved and used in one
		/// expression.
		/// </summary>
		public T1 AddComObject<T1>(T1 o) where T1 : class
		{
			if(o != null)
				_comObjects.Add(o);
			return o;
		}

		/// <summary>
		/// Null entries inside the array are stored, and RefRelease passes over them.
		/// </summary>
		public T1[] AddComObjects<T1>(params T1[] elems) where T1 : class
		{
			if(elems != null)
				_comObjects.AddRange(elems);
			return elems;
		}
	}

	public static class ComDisposerExt
	{
		public static T RefSave<T, T1>(this T that, RefDisposer<T1> disposer) where T : class where T1 : class
		{
			return disposer.AddComObject(that);
		}

		public static T[] RefSave<T, T1>(this T[] that, RefDisposer<T1> disposer) where T : class where T1 : class
		{
			return disposer.AddComObjects(that);
		}
		public static RefDisposer<T> RefDisposer<T> (this T that) where T : class
		{
			return new RefDisposer<T>(that);
		}
	}

	public class RefDisposer: RefDisposer<object>
	{
		public RefDisposer(params object[] comObjects) : base(comObjects) { }
	}

	public class ComConsts
	{
		public ComConsts () { }

		public static Guid IID_IAuthenticate = new Guid("79eac9d0-baf9-11ce-8c82-00aa004ba90b");

		// Success codes
		public const int S_OK = 0;    // Operation successful
		public const int S_FALSE = 1;    // Operation successful

		/// <summary>
		/// unchecked lets the value above int.MaxValue wrap to the negative int with the same 32
		/// bits.
		/// </summary>
		public const int INET_E_DEFAULT_ACTION      = unchecked((int)0x800C0011);
	}
}
