/*
 * Holds a decision made for an item: which of three choices was picked, whether to overwrite, an
 * optional destination name, whether the decision applies to all following items, and a free-form
 * change comment. Choice, applyForAll and changeComment are public fields. Overwrite and
 * destinationName are read-only properties over internal fields, so after construction only code
 * in the same assembly can change them.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class OverrideBehavior : global::java.lang.Object
	{
		/// <summary>
		/// Read-only to outside callers; after the constructor, only the private setter or the
		/// internal overwriteValue field can change it.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public bool overwrite
		{
		    [HideFromJava] get => this.overwriteValue;
		    [HideFromJava] private set => this.overwriteValue = value;
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public string destinationName
		{
		    [HideFromJava] get => this.destinationNameValue;
		    [HideFromJava] private set => this.destinationNameValue = value;
		}

		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/OverrideBehavior$DialogChoice;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class DialogChoice : global::java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static DialogChoice okValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static DialogChoice cancelValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static DialogChoice skipValue;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static DialogChoice[] allValues;

			[LineNumberTable(6)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private DialogChoice(string text, int index) 
				:base(text, index)
			{
    			GC.KeepAlive(this);
			}

			[LineNumberTable(6)]
			static DialogChoice()
			{
				DialogChoice.okValue = new DialogChoice("OK", 0);
				DialogChoice.cancelValue = new DialogChoice("CANCEL", 1);
				DialogChoice.skipValue = new DialogChoice("SKIP", 2);
				// allValues keeps declaration order, so values() lists OK, CANCEL, SKIP.
				DialogChoice.allValues = new DialogChoice[3]
				{
					DialogChoice.okValue,
					DialogChoice.cancelValue,
					DialogChoice.skipValue
				};
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static DialogChoice OK
			{
			    [HideFromJava] get => OverrideBehavior.DialogChoice.okValue;
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static DialogChoice CANCEL
			{
			    [HideFromJava] get => OverrideBehavior.DialogChoice.cancelValue;
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static DialogChoice SKIP
			{
			    [HideFromJava] get => OverrideBehavior.DialogChoice.skipValue;
			}

			[LineNumberTable(1)]
			public static DialogChoice[] values()
			{
				// Returns a fresh copy on each call, so a caller that edits the result cannot
				// alter allValues.
				DialogChoice[] sourceArray = OverrideBehavior.DialogChoice.allValues;
				var arr = new DialogChoice[sourceArray.Length];
				ByteCodeHelper.arraycopy_fast(sourceArray, 0, arr, 0, sourceArray.Length);
				return arr;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1)]
			public static DialogChoice valueOf(string name)
			{
				// Matches the exact constant name, such as "SKIP"; an unknown name such as "skip"
				// makes Java's Enum.valueOf throw IllegalArgumentException.
				return (OverrideBehavior.DialogChoice) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<OverrideBehavior.DialogChoice>.Value, name);
			}

			/// <summary>
			/// Mirror of the three constants for .NET callers, declared in the same order, so each
			/// member's numeric value equals that constant's ordinal.
			/// </summary>
			[HideFromJava]
			[Serializable]
			public enum __Enum
			{
				OK,
				CANCEL,
				SKIP
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 97, 67, 233, 55, 232, 75, 104, 104, 104 })]
		public OverrideBehavior(OverrideBehavior.DialogChoice choice, bool overwrite, string destinationName)
			: base()
		{
			// applyForAll starts false here; only the four-argument constructor or a direct field
			// write sets it.
			this.applyForAll = false;
			this.choice = choice;
			this.overwriteValue = overwrite;
			this.destinationNameValue = destinationName;
		}

		/// <summary>A decision that also says whether it covers the remaining files.</summary>
		public OverrideBehavior(OverrideBehavior.DialogChoice choice, bool overwrite, string destinationName, bool applyForAll)
			: this(choice, overwrite, destinationName)
		{
			this.applyForAll = applyForAll;
		}

		public bool applyForAll;
		
		internal bool overwriteValue;
		
		internal string destinationNameValue;
		
		public OverrideBehavior.DialogChoice choice;
		
		/// <summary>
		/// Neither constructor sets this, so it stays null until assigned.
		/// </summary>
		public string changeComment;
	}
}
