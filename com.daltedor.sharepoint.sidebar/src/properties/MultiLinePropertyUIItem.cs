/*
 * Exposes a multi-line field as a string property item in the sidebar's property view. The
 * constructor copies the rich-text, enhanced rich-text and append-mode flags from the field's
 * definition when it is a multi-line definition; otherwise all three stay false. These flags
 * configure the property descriptor the item creates. The rich-text flag also decides whether
 * reading the value strips a wrapper div from the stored HTML. Display naming is handed off to the
 * supplied formatter.
 */
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.regex;
using com.daltedor.common;
using org.eclipse.jface.viewers;
using org.eclipse.ui.views.properties;
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class MultiLinePropertyUIItem : StringPropertyUIItem
	{
		private bool _isRichText;

		private bool _isEnhancedRichText;

		private bool _isAppendMode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MultiLinePropertyUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, com.daltedor.sharepoint.sidebar.properties.ViewItemProperties owner) : base(fieldInfo, owner)
		{
			bool isMultiLine = this.getField().getDefinition() is com.daltedor.contentlibrary.metadata.MultiLineFieldDefinition;
			if (isMultiLine)
			{
				com.daltedor.contentlibrary.metadata.MultiLineFieldDefinition multiLineFieldDefinition = (com.daltedor.contentlibrary.metadata.MultiLineFieldDefinition)this.getField().getDefinition();
				if (multiLineFieldDefinition != null)
				{
					this._isRichText = multiLineFieldDefinition.isRichText();
					this._isEnhancedRichText = multiLineFieldDefinition.isEnhancedRichText();
					this._isAppendMode = multiLineFieldDefinition.isAppendMode();
				}
			}
		}

		public override LabelProvider getDefaultLabelProvider()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override com.daltedor.sharepoint.sidebar.properties.FieldPropertyDescriptor createPropertyDescriptor()
		{
			return new MultiLinePropertyDescriptor(this, this._isRichText, this._isEnhancedRichText, this._isAppendMode);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string getDisplayName(com.daltedor.sharepoint.sidebar.properties.ValueFormatter formatter)
		{
			return formatter.getMultiLineDisplayName(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object getPropertyValue()
		{
			string text = (string)base.getPropertyValue();
			// Plain-text fields and null or empty values return the base value unchanged.
			if (JTextUtil.notEmpty(text) && this._isRichText)
			{
				// Matches the first such opening tag anywhere in the text, not only at its start;
				// the class suffix must be hex digits.
				string input = "<div class=\"ExternalClass[0-9A-F]+\">";
				Pattern pattern = Pattern.compile(input, Pattern.CASE_INSENSITIVE);
				Pattern pattern2 = Pattern.compile("</div>$", Pattern.CASE_INSENSITIVE);
				Matcher matcher = pattern.matcher(CharSequence.Cast(text));
				if (matcher.find())
				{
					text = matcher.replaceFirst("");
					Matcher matcher2 = pattern2.matcher(CharSequence.Cast(text));
					// The closing tag is removed only after the opening tag matched, and only when
					// it ends the text; for example, <div class="ExternalClass1F">Hi</div> becomes
					// Hi.
					if (matcher2.find())
					{
						text = matcher2.replaceFirst("");
					}
				}
			}
			return text;
		}
	}
}
