/*
 * Defines a Java-style enum with three image kinds, usable from both Java and .NET code. The
 * static constructor builds each constant once with its name and ordinal. values() and valueOf()
 * give Java-style access, and the properties and the nested __Enum expose the same constants to
 * .NET callers.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.common
{
	[Signature("Ljava/lang/Enum<Lcom/daltedor/common/ImgType;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class ImgType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ImgType general;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ImgType ctxMenu;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ImgType toolBar;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static ImgType[] allValues;

		[LineNumberTable(new byte[]
		{
			159, 141, 98, 113,
			113, 241, 60
		})]
		static ImgType()
		{
			// Ordinals follow declaration order (0, 1, 2). The name strings are what valueOf
			// matches against, so valueOf("CtxMenu") returns ctxMenu.
			general = new ImgType("General", 0);
			ctxMenu = new ImgType("CtxMenu", 1);
			toolBar = new ImgType("ToolBar", 2);
			// This array must be filled after all three constants exist, and its order sets the
			// order values() returns.
			allValues = new ImgType[3]
			{
				general,
				ctxMenu,
				toolBar
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		private ImgType(string str, int i)
			: base(str, i)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable(1)]
		public static ImgType[] values()
		{
			ImgType[] array = allValues;
			int offset = 0;
			int length = array.Length;
			// Returns a fresh copy, so a caller that overwrites an element of the result leaves
			// allValues and later values() calls unchanged.
			ImgType[] copy = new ImgType[length];
			ByteCodeHelper.arraycopy_fast((Array)array, offset, (Array)copy, 0, length);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static ImgType valueOf(string str)
		{
			// The match is exact and case-sensitive, so valueOf("ctxmenu") throws
			// IllegalArgumentException.
			return (ImgType)java.lang.Enum.valueOf(ClassLiteral<ImgType>.Value, str);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ImgType General
		{
			[HideFromJava]
			get
			{
				return general;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ImgType CtxMenu
		{
			[HideFromJava]
			get
			{
				return ctxMenu;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ImgType ToolBar
		{
			[HideFromJava]
			get
			{
				return toolBar;
			}
		}

		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			/// <summary>
			/// Declared in the same order as the ordinals, so (int)__Enum.ToolBar equals
			/// toolBar.ordinal(), which is 2.
			/// </summary>
			General,
			CtxMenu,
			ToolBar
		}
	}
}
