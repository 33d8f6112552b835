/*
 * Holds one entry of the fancy popup list: the data object it shows, the rectangle it was laid out
 * at and an optional shortened label. Its virtual methods give plain defaults that subclasses can
 * override: no context item, no prompt, and the theme's TextInList color.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;
	using global::java.lang;
	using global::org.eclipse.swt.graphics;
	using IKVM.Runtime;

	internal class FancyListItem : java.lang.Object
	{
		private Rectangle _bounds;

		private object _dataItem;

		private string _ellipsis;

		[LineNumberTable(29)]
		public virtual string getText()
		{
			// The data item must be a string or null; any other type makes this cast throw.
			return (string)this._dataItem;
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 66, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FancyListItem(object dataItem)
		{
			this._dataItem = dataItem;
		}

		[LineNumberTable(21)]
		public virtual object getDataItem()
		{
			return this._dataItem;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBounds(int x, int y, int w, int h)
		{
			this._bounds = new Rectangle(x, y, w, h);
		}

		[LineNumberTable(33)]
		public virtual Rectangle getBounds()
		{
			// Null until setBounds has been called.
			return this._bounds;
		}

		[LineNumberTable(37)]
		public virtual bool isContextItem()
		{
			return false;
		}

		[LineNumberTable(41)]
		public virtual string getContextPromptText()
		{
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 98, 104
		})]
		public virtual void setEllipsis(string ellipsis)
		{
			this._ellipsis = ellipsis;
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getEllipsis()
		{
			// Without a stored ellipsis this falls back to the full text from getText.
			return (this._ellipsis == null) ? this.getText() : this._ellipsis;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(53)]
		public virtual Color getColor(IFancyPopupListTheme theme)
		{
			return theme.getColor(IFancyPopupListTheme.Colors.TextInList);
		}
	}
}
