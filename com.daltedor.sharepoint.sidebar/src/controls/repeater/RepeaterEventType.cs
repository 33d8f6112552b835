/*
 * Models the repeater event kinds as a Java-style enumeration with one constant, Refresh. The
 * static constructor builds that constant once and keeps it in a private array, which values()
 * copies and valueOf searches by name.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	using LineNumberTable = global::IKVM.Attributes.LineNumberTableAttribute;
	using MethodImpl = global::System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = global::System.Runtime.CompilerServices.MethodImplOptions;
	using Signature = global::IKVM.Attributes.SignatureAttribute;

	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterEventType;>;")]
	public sealed class RepeaterEventType : java.lang.Enum
	{

		/// <summary>The refresh event, under the name some switches use.</summary>
		public static RepeaterEventType __n38780c2f037178e2563c7f52 => refresh;


		internal static RepeaterEventType refresh;

		private static RepeaterEventType[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		private RepeaterEventType(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[] { 159, 141, 98, 17 })]
		static RepeaterEventType()
		{
			// valueOf matches against this name, so valueOf("Refresh") yields this instance, while
			// any other spelling, such as "refresh", is rejected by java.lang.Enum.valueOf.
			refresh = new RepeaterEventType("Refresh", 0);
			allValues = new RepeaterEventType[] { refresh };
		}

		[LineNumberTable(1)]
		public static RepeaterEventType[] values()
		{
			// Returning a copy means a caller that writes into the result cannot change allValues;
			// with one constant the copy always has length 1.
			RepeaterEventType[] result = new RepeaterEventType[allValues.Length];
			Array.Copy(allValues, 0, result, 0, allValues.Length);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static RepeaterEventType valueOf(string str)
		{
			return (RepeaterEventType)((object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<RepeaterEventType>.Value, str));
		}

		public static RepeaterEventType Refresh
		{
			get
			{
				return refresh;
			}
		}

	}

}
