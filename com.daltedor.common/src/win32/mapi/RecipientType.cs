/*
 * Defines a Java-style enum of four recipient kinds, None, To, CC and BCC, with ordinals 0 to 3.
 * The static constructor makes each instance once and lists them in a private array in ordinal
 * order. values copies that array, valueOf finds a constant by its exact name, and the four
 * properties return the stored instances. The nested __Enum repeats the names in the same order,
 * so a constant's ordinal equals the number of its __Enum member.
 */
using System;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

using RetargetedJavaException = java.lang.RuntimeException;

namespace com.daltedor.common.win32.mapi
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/common/win32/mapi/RecipientType;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class RecipientType : global::java.lang.Enum
	{
        /// <summary>
        /// None comes first, so it holds ordinal 0 and sorts before To, CC and BCC in any ordinal
        /// comparison.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.RecipientType noneValue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.RecipientType toValue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.RecipientType ccValue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.RecipientType bccValue;
        /// <summary>
        /// The master list of constants in ordinal order; values never hands it out directly.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::com.daltedor.common.win32.mapi.RecipientType[] ENUM_VALUES;

		/// <summary>
		/// Only the static constructor calls this, so None, To, CC and BCC are the sole instances
		/// and == comparisons between them work.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)3)]
		private RecipientType(global::System.String name, int ordinal)
            : base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 141, 98, 113, 113, 113, 241, 59 })]
		static RecipientType()
		{
			// The name strings set what valueOf accepts and what name and toString return; the
			// ordinals 0 to 3 must match the array order below.
			global::com.daltedor.common.win32.mapi.RecipientType.noneValue = new global::com.daltedor.common.win32.mapi.RecipientType("None", 0);
			global::com.daltedor.common.win32.mapi.RecipientType.toValue = new global::com.daltedor.common.win32.mapi.RecipientType("To", 1);
			global::com.daltedor.common.win32.mapi.RecipientType.ccValue = new global::com.daltedor.common.win32.mapi.RecipientType("CC", 2);
			global::com.daltedor.common.win32.mapi.RecipientType.bccValue = new global::com.daltedor.common.win32.mapi.RecipientType("BCC", 3);
			// Built only after all four constants exist, so none of its slots is null.
			global::com.daltedor.common.win32.mapi.RecipientType.ENUM_VALUES = new global::com.daltedor.common.win32.mapi.RecipientType[]
			{
				global::com.daltedor.common.win32.mapi.RecipientType.noneValue,
				global::com.daltedor.common.win32.mapi.RecipientType.toValue,
				global::com.daltedor.common.win32.mapi.RecipientType.ccValue,
				global::com.daltedor.common.win32.mapi.RecipientType.bccValue
			};
		}

		/// <summary>
		/// Each call copies the four constants into a new array, so changing the result cannot
		/// alter ENUM_VALUES.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)1)]
		public static global::com.daltedor.common.win32.mapi.RecipientType[] values()
		{
			global::com.daltedor.common.win32.mapi.RecipientType[] enumValues = global::com.daltedor.common.win32.mapi.RecipientType.ENUM_VALUES;
			global::com.daltedor.common.win32.mapi.RecipientType[] source = enumValues;
			int sourceIndex = 0;
			int length;
			global::com.daltedor.common.win32.mapi.RecipientType[] array = new global::com.daltedor.common.win32.mapi.RecipientType[length = source.Length];
			global::com.daltedor.common.win32.mapi.RecipientType[] destinationArray = array;
			// Copies all four entries, starting at index 0 of both arrays.
			ByteCodeHelper.arraycopy_fast(source, sourceIndex, destinationArray, 0, length);
			return array;
		}

		/// <summary>
		/// Looks up by the exact declared name: "CC" returns the CC constant, but "cc" or "Cc"
		/// makes java.lang.Enum.valueOf throw IllegalArgumentException, and null also throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)1)]
		public static global::com.daltedor.common.win32.mapi.RecipientType valueOf(global::System.String text)
		{
			return (global::com.daltedor.common.win32.mapi.RecipientType)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.win32.mapi.RecipientType>.Value, text);
		}

		/// <summary>
		/// Each of these properties returns the same instance on every call.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.RecipientType None
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.RecipientType.noneValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.RecipientType To
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.RecipientType.toValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.RecipientType CC
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.RecipientType.ccValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.RecipientType BCC
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.RecipientType.bccValue;
			}
		}

		/// <summary>
		/// Numbered like the ordinals: None 0, To 1, CC 2, BCC 3. For example, (int)__Enum.CC is 2,
		/// the CC constant's ordinal, which holds only while both lists keep this order.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			None,
			To,
			CC,
			BCC
		}
	}
}
