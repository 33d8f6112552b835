/*
 * Lets SWT drag and drop read data offered under one clipboard format, id 49165 named LinkSource,
 * by handing the conversion to the native reader wrapper. A single instance is created in the
 * static initializer and returned by getInstance. isSupportedType filters incoming TransferData by
 * format id and aspect. nativeToJava passes the COM data object pointer to the wrapper's
 * ReadLinkSource, and on any failure it logs the error and returns null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.swt.dnd;
using org.eclipse.swt.@internal.ole.win32;


#pragma warning disable 1591

namespace com.daltedor.common.win32
{
	public class LinkSourceTransfer : ByteArrayTransfer
	{
		[LineNumberTable(new byte[] { 159, 138, 130, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LinkSourceTransfer()
		{
		}

		/// <summary>
		/// This is the only format id the transfer answers to. It equals LINK_SOURCE and pairs by
		/// position with the single name returned by getTypeNames.
		/// </summary>
		[LineNumberTable(57)]
		protected internal override int[] getTypeIds()
		{
			return new int[]
			{
				49165
			};
		}

		[LineNumberTable(new byte[] { 159, 139, 98, 107, 250, 61 })]
		static LinkSourceTransfer()
		{
			global::com.daltedor.common.win32.LinkSourceTransfer._instance = new global::com.daltedor.common.win32.LinkSourceTransfer();
			global::com.daltedor.common.win32.LinkSourceTransfer.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.win32.LinkSourceTransfer>.Value.getName(), getCallerID());
		}

		[LineNumberTable(22)]
		public static global::com.daltedor.common.win32.LinkSourceTransfer getInstance()
		{
			// Returns the instance built in the static initializer; the constructor is private, so
			// no other instance can be made.
			return global::com.daltedor.common.win32.LinkSourceTransfer._instance;
		}

		[LineNumberTable(26)]
		public override void javaToNative(object obj, global::org.eclipse.swt.dnd.TransferData transferdata)
		{
		}

		[LineNumberTable(new byte[] { 159, 135, 162, 102, 44, 226, 69, 120, 98, 182 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object nativeToJava(global::org.eclipse.swt.dnd.TransferData transferData)
		{
			try
			{
				// getInstance throws when the native library failed to load. That exception is
				// caught below just like a read failure, so callers receive null.
				return global::com.daltedor.common.win32.LinkSourceReaderWrapper.getInstance().ReadLinkSource(transferData.pIDataObject);
			}
			catch (global::System.Exception caughtException)
			{
				// Every exception is mapped and logged, then null is returned instead of the
				// exception propagating.
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(caughtException, ByteCodeHelper.MapFlags.None);

				global::com.daltedor.common.win32.LinkSourceTransfer.Log.log(global::java.util.logging.Level.SEVERE, "Failed to invoke ReadLinkSource() from native libarary.", e);
				return null;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 98, 102, 104, 101, 104, 108, 108, 227,
			60, 234, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isSupportedType(global::org.eclipse.swt.dnd.TransferData transferData)
		{
			// A null TransferData is rejected before its formatetc field is read.
			if (transferData == null)
			{
				return false;
			}
			int[] typeIds = getTypeIds();
			for (int i = 0; i < typeIds.Length; i++)
			{
				FORMATETC formatetc = transferData.formatetc;
				// Both the format id and the aspect must match. Only the bit with value 1 of
				// dwAspect is tested, so an aspect of 5 passes and an aspect of 4 fails.
				if (formatetc.cfFormat == typeIds[i])
				{
					int dwAspect = formatetc.dwAspect;
					if ((dwAspect & 1) == 1)
					{
						return true;
					}
				}
			}
			return false;
		}

		[LineNumberTable(61)]
		protected internal override string[] getTypeNames()
		{
			return new string[]
			{
				"LinkSource"
			};
		}

		private static global::com.daltedor.common.win32.LinkSourceTransfer _instance;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log;

		private const int LINK_SOURCE = 49165;

		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (global::com.daltedor.common.win32.LinkSourceTransfer.callerID == null)
			{
				global::com.daltedor.common.win32.LinkSourceTransfer.callerID = new global::com.daltedor.common.win32.LinkSourceTransfer.CallerIDImpl();
			}
			return global::com.daltedor.common.win32.LinkSourceTransfer.callerID;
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
