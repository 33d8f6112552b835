/*
 * Loads a native library once, when the class is first used, and hands out a single shared wrapper
 * instance only if that load succeeded. The static initializer sets up the logger, tries the load
 * and records the outcome in libraryLoaded. getInstance reads that flag before it creates the
 * instance. As a result, a failed load shows up as an exception on each getInstance call rather
 * than as a failure during class initialization.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 1591

namespace com.daltedor.common.win32
{
	public class LinkSourceReaderWrapper : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6)]
		public LinkSourceReaderWrapper()
		{
		}

		[LineNumberTable(new byte[] { 159, 140, 98, 250, 74, 112, 159, 1, 98, 246, 47 })]
		static LinkSourceReaderWrapper()
		{
			// The logger is assigned before the load attempt so that the catch block below can log
			// a failure.
			global::com.daltedor.common.win32.LinkSourceReaderWrapper.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.win32.LinkSourceReaderWrapper>.Value.getName(), getCallerID());
			try
			{
				global::java.lang.System.loadLibrary("Notes65Dnd", getCallerID());
				global::com.daltedor.common.win32.LinkSourceReaderWrapper.libraryLoaded = true;
			}
			catch (global::System.Exception ex)
			{

				// Only an UnsatisfiedLinkError is absorbed here: it is logged and libraryLoaded
				// stays false. Any other exception is rethrown, which makes type initialization
				// fail.
				global::java.lang.UnsatisfiedLinkError linkError = ByteCodeHelper.MapException<global::java.lang.UnsatisfiedLinkError>(ex, ByteCodeHelper.MapFlags.None);
				if (linkError == null)
				{
					throw;
				}
				else
				{
					global::java.lang.UnsatisfiedLinkError e = linkError;
					Log.log(global::java.util.logging.Level.SEVERE, "Failed to load native LinkSourceReader library", (global::System.Exception)e);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 98, 104, 104, 177, 139 })]
		public static global::com.daltedor.common.win32.LinkSourceReaderWrapper getInstance()
		{
			// The instance is created lazily on the first successful call, and later calls return
			// the same object.
			if (global::com.daltedor.common.win32.LinkSourceReaderWrapper.thisInstance == null)
			{
				// When the load failed, thisInstance stays null, so every call repeats this check
				// and throws again.
				if (!global::com.daltedor.common.win32.LinkSourceReaderWrapper.libraryLoaded)
				{
					global::System.String text = "Native LinkSourceReader library not loaded. Check the java.library.path system property.";

					throw new global::java.lang.RuntimeException(text);
				}

				global::com.daltedor.common.win32.LinkSourceReaderWrapper.thisInstance = new global::com.daltedor.common.win32.LinkSourceReaderWrapper();
			}
			return global::com.daltedor.common.win32.LinkSourceReaderWrapper.thisInstance;
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log;

		private static global::com.daltedor.common.win32.LinkSourceReaderWrapper thisInstance;

		/// <summary>
		/// Set only by the static initializer, after loadLibrary returns without throwing.
		/// </summary>
		private static bool libraryLoaded;

		/// <summary>
		/// Lazily creates the CallerID that the static initializer passes to getLogger and
		/// loadLibrary.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (global::com.daltedor.common.win32.LinkSourceReaderWrapper.callerID == null)
			{
				global::com.daltedor.common.win32.LinkSourceReaderWrapper.callerID = new global::com.daltedor.common.win32.LinkSourceReaderWrapper.CallerIDImpl();
			}
			return global::com.daltedor.common.win32.LinkSourceReaderWrapper.callerID;
		}

		[SpecialName]
		private static global::ikvm.@internal.CallerID callerID;

		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
