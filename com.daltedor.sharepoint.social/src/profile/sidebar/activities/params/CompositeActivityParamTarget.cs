/*
 * Java-style enum with two constants, Tooltip at ordinal 0 and Bottom at ordinal 1, built once in
 * the static constructor. values copies the cached array, and valueOf looks a constant up by its
 * exact name. The Tooltip and Bottom properties give .NET callers the same instances as the static
 * fields.
 */
using System;
using ikvm.runtime;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using Enum = java.lang.Enum;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/params/CompositeActivityParamTarget;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class CompositeActivityParamTarget : Enum
	{
		[LineNumberTable(3)]
		private CompositeActivityParamTarget(string str, int i) : base(str, i)
		{
			GC.KeepAlive((object)this);
		}

		static CompositeActivityParamTarget()
		{
			// The strings are the constant names that valueOf matches, and the numbers are the
			// ordinals. enumValues must list the constants in ordinal order.
			tooltip = new CompositeActivityParamTarget("Tooltip", 0);
			bottom = new CompositeActivityParamTarget("Bottom", 1);
			enumValues = new CompositeActivityParamTarget[2]
			{
				tooltip,
				bottom,
			};
		}

		[LineNumberTable(1)]
		public static CompositeActivityParamTarget[] values()
		{
			// Returns a fresh copy on each call, so a caller writing into the result cannot change
			// the shared enumValues array.
			CompositeActivityParamTarget[] copy = new CompositeActivityParamTarget[enumValues.Length];
			ByteCodeHelper.arraycopy_fast(enumValues, 0, copy, 0, enumValues.Length);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static CompositeActivityParamTarget valueOf(string str)
		{
			// Name matching is exact and case-sensitive: "Bottom" gives bottom, while "bottom"
			// makes java.lang.Enum.valueOf throw IllegalArgumentException.
			return (CompositeActivityParamTarget)Enum.valueOf(ClassLiteral<CompositeActivityParamTarget>.Value, str);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CompositeActivityParamTarget Tooltip
		{
			[HideFromJava]
			get
			{
				return tooltip;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CompositeActivityParamTarget Bottom
		{
			[HideFromJava]
			get
			{
				return bottom;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CompositeActivityParamTarget tooltip;
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CompositeActivityParamTarget bottom;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static CompositeActivityParamTarget[] enumValues;
	}
}
