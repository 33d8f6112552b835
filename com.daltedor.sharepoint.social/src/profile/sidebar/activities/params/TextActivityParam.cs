/*
 * Styled plain text with italic and bold flags and a relative font size, all fixed at
 * construction. The shorter constructors chain from text to (text, false), then (text, italic,
 * false), then (text, italic, bold, 0), so unset flags are false and the size is 0.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;
using Enum = java.lang.Enum;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public partial class TextActivityParam : ActivityParam
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 137, 163, 109, 110
				})]
		public TextActivityParam(string text, bool italic, bool bold, int fontRelativeSize)
			: base(text)
		{
			this._italic = italic;
			this.bold = bold;
			// fontRelativeSize is stored unchecked; 0 is what every shorter constructor passes.
			this.fontRelativeSize = fontRelativeSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 141, 163, 107
				})]
		public TextActivityParam(string text)
			: this(text, false)
		{
		}

		/// <summary>Plain size; bold as given.</summary>
		public TextActivityParam(string text, bool italic, bool bold)
			: this(text, italic, bold, 0)
		{
		}

		public TextActivityParam(string text, bool italic)
			: this(text, italic, false)
		{
		}

		[LineNumberTable(35)]
		public virtual bool isItalic()
		{
			return _italic;
		}

		[LineNumberTable(40)]
		public virtual bool isBold()
		{
			return bold;
		}

		[LineNumberTable(45)]
		public virtual int getFontRelativeSize()
		{
			return fontRelativeSize;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _italic;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool bold;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int fontRelativeSize;
	}
}
