/*
 * Presents a URL field as a sidebar property item. The constructor caches the field's URL format,
 * and createPropertyDescriptor supplies a URL-specific descriptor. getPropertyValue uses that
 * cached format to choose between the bare URL and the value's string form. Edits go through
 * setValue into the field's URL value, and the display name comes from the supplied
 * ValueFormatter.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	
	
	public class HyperlinkOrPictureUIItem : BasePropertyUIItem
	{
		/// <summary>
		/// Set once in the constructor. getPropertyValue checks it to decide whether a description
		/// that only repeats the URL counts as absent.
		/// </summary>
		private com.daltedor.contentlibrary.metadata.URLFormat _format;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 138, 130, 107, 119})]
		public HyperlinkOrPictureUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, ViewItemProperties owner)
			: base(fieldInfo, owner)
		{
			// The base definition is cast to URLFieldDefinition, so this item must only be built
			// for URL fields, or the cast throws InvalidCastException.
			_format = ((com.daltedor.contentlibrary.metadata.URLFieldDefinition) base._fieldDefinition).getFormat();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(24)]
		protected internal override FieldPropertyDescriptor createPropertyDescriptor()
		{
			// Runs URLPropertyDescriptor's static setup before the first instance is created.
			URLPropertyDescriptor.ensureInitialized();
			return new URLPropertyDescriptor(this, (com.daltedor.contentlibrary.metadata.URLFieldDefinition) base._fieldDefinition);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 135, 98, 109, 104, 104, 127, 0, 131})]
		public override object getPropertyValue()
		{
			com.daltedor.contentlibrary.metadata.URLValue val = (com.daltedor.contentlibrary.metadata.URLValue) base._fieldValue;
			System.String url = val.getUrl();
			System.String descr = val.getDescription();
			// Returns the bare URL when the description is null or empty. It also does so when the
			// format is Hyperlink and the description equals the URL ignoring case; for example,
			// url "abc" with description "ABC" gives "abc". A non-Hyperlink format with the same
			// pair falls through.
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(descr) || _format == com.daltedor.contentlibrary.metadata.URLFormat.Hyperlink && java.lang.String.instancehelper_equalsIgnoreCase(descr, url))
			{
				return url;
			}
			// In every other case the value is read through its StringValue base rather than from
			// url or descr.
			return ((com.daltedor.contentlibrary.metadata.StringValue) val).getValue();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 132, 66, 126})]
		public override void  setValue(object value)
		{
			((com.daltedor.contentlibrary.metadata.StringValue) ((com.daltedor.contentlibrary.metadata.URLValue) base._fieldInfo.getValue())).setValue((System.String) value);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(45)]
		public override string getDisplayName(ValueFormatter formatter)
		{
			// Passes this item itself, so the formatter can pull whatever it needs from it.
			return formatter.getURLDisplayName(this);
		}
		
		[IKVM.Attributes.LineNumberTable(50)]
		public override org.eclipse.jface.viewers.LabelProvider getDefaultLabelProvider()
		{
			// Returns null, so this property offers no default label provider.
			return null;
		}
	}
}
