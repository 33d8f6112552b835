/*
 * Defines a Java-style enum with three constants, LID, Name and None, holding ordinals 0, 1 and 2.
 * The static constructor builds the only instances and records them in a private array in that
 * order. values hands out copies of that array, valueOf looks a constant up by its exact name, and
 * the properties return the stored instances. The nested __Enum lists the same names in the same
 * order, so its numbers match the ordinals.
 */
using System;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

using RetargetedJavaException = java.lang.RuntimeException;

namespace com.daltedor.common.win32.mapi
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/common/win32/mapi/PropertyNameKind;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class PropertyNameKind : global::java.lang.Enum
	{
        /// <summary>
        /// Each constant field is set once by the static constructor and read through the matching
        /// property.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.PropertyNameKind lidValue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.PropertyNameKind nameValue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.common.win32.mapi.PropertyNameKind noneValue;
        /// <summary>
        /// Holds the constants in ordinal order; it is kept private so callers only ever see
        /// copies.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::com.daltedor.common.win32.mapi.PropertyNameKind[] ENUM_VALUES;

		/// <summary>
		/// Private, so the three instances made in the static constructor are the only ones; name
		/// is what valueOf matches and ordinal fixes the order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)3)]
		private PropertyNameKind(global::System.String name, int ordinal)
            : base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 141, 98, 31, 18 })]
		static PropertyNameKind()
		{
			// The ordinals given here must match each constant's position in ENUM_VALUES and in
			// __Enum.
			global::com.daltedor.common.win32.mapi.PropertyNameKind.lidValue = new global::com.daltedor.common.win32.mapi.PropertyNameKind("LID", 0);
			global::com.daltedor.common.win32.mapi.PropertyNameKind.nameValue = new global::com.daltedor.common.win32.mapi.PropertyNameKind("Name", 1);
			global::com.daltedor.common.win32.mapi.PropertyNameKind.noneValue = new global::com.daltedor.common.win32.mapi.PropertyNameKind("None", 2);
			global::com.daltedor.common.win32.mapi.PropertyNameKind.ENUM_VALUES = new global::com.daltedor.common.win32.mapi.PropertyNameKind[]
			{
				global::com.daltedor.common.win32.mapi.PropertyNameKind.lidValue,
				global::com.daltedor.common.win32.mapi.PropertyNameKind.nameValue,
				global::com.daltedor.common.win32.mapi.PropertyNameKind.noneValue
			};
		}

		/// <summary>
		/// Returns a fresh array on each call, so a caller that writes into it leaves ENUM_VALUES
		/// and later callers unaffected.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)1)]
		public static global::com.daltedor.common.win32.mapi.PropertyNameKind[] values()
		{
			global::com.daltedor.common.win32.mapi.PropertyNameKind[] enumValues = global::com.daltedor.common.win32.mapi.PropertyNameKind.ENUM_VALUES;
			global::com.daltedor.common.win32.mapi.PropertyNameKind[] source = enumValues;
			int sourceIndex = 0;
			int length;
			// The copy has the same length as ENUM_VALUES, three, and arraycopy fills it in the
			// same order.
			global::com.daltedor.common.win32.mapi.PropertyNameKind[] array = new global::com.daltedor.common.win32.mapi.PropertyNameKind[length = source.Length];
			global::com.daltedor.common.win32.mapi.PropertyNameKind[] destinationArray = array;
			ByteCodeHelper.arraycopy_fast(source, sourceIndex, destinationArray, 0, length);
			return array;
		}

		/// <summary>
		/// Matching is exact and case-sensitive: "Name" returns the Name constant, while "name" or
		/// any unknown text makes java.lang.Enum.valueOf throw IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)1)]
		public static global::com.daltedor.common.win32.mapi.PropertyNameKind valueOf(global::System.String text)
		{
			return (global::com.daltedor.common.win32.mapi.PropertyNameKind)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.win32.mapi.PropertyNameKind>.Value, text);
		}

		/// <summary>
		/// Each property returns the single shared instance, so constants can be compared by
		/// reference.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.PropertyNameKind LID
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.PropertyNameKind.lidValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.PropertyNameKind Name
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.PropertyNameKind.nameValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.common.win32.mapi.PropertyNameKind None
		{
			[IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::com.daltedor.common.win32.mapi.PropertyNameKind.noneValue;
			}
		}

		/// <summary>
		/// Mirrors the constants for .NET callers: LID is 0, Name 1 and None 2, the same as the
		/// ordinals, so reordering either list alone breaks that match.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			LID,
			Name,
			None
		}
	}
}
