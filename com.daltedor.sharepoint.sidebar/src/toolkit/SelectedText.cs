/*
 * Shows a list of items as one read-only styled text in which each item's text is its own
 * underlined range, separated by a delimiter, and keeps each item's data keyed by that range's
 * start offset. Set replaces everything and Add appends. A mouse click selects the whole item
 * under the pointer, and Delete passes that item's data to a registered remove listener;
 * keyPressed itself changes nothing in the text.
 */
namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class SelectedText : global::java.lang.Object
	{
		private global::org.eclipse.swt.custom.StyledText _text;

		/// <summary>
		/// Maps a range start, written as a decimal string such as "5", to the data of the item
		/// drawn there; Set clears it, Add(text, data) adds to it, and Delete reads it.
		/// </summary>
		private global::java.util.Hashtable _data;

		/// <summary>
		/// Null until setRemoveItemListener is called; while it is null, Delete does nothing.
		/// </summary>
		private IRemoveItem _removeDataEvent;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SelectedText(global::org.eclipse.swt.widgets.Composite parent, int style)
		{
			_data = new global::java.util.Hashtable();
			_text = new global::org.eclipse.swt.custom.StyledText(parent, style);
			// The control fills its cell and takes extra space in both directions.
			_text.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.FILL, true, true));
			_text.setEditable(false);
			_text.addMouseListener(new TextMouseListener(this));
			_text.addKeyListener(new TextKeyListener(this));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setBackground(global::org.eclipse.swt.graphics.Color color)
		{
			_text.setBackground(color);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLayoutData(object layoutData)
		{
			_text.setLayoutData(layoutData);
		}

		public virtual void setRemoveItemListener(IRemoveItem listener)
		{
			_removeDataEvent = listener;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Set(IDataItem[] items, string delim)
		{
			// Example with items "Ann" and "Bob" and delim "; ": the first range has start 0,
			// length 3; the delimiter is appended before the second item is measured, so its range
			// has start 5, length 3, the text is "Ann; Bob" and _data has keys "0" and "5". An
			// empty items array leaves an empty text with no ranges.
			_data.clear();
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
			global::org.eclipse.swt.custom.StyleRange[] array = new global::org.eclipse.swt.custom.StyleRange[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				if (i != 0)
				{
					stringBuffer.append(delim);
				}
				// Ranges cover only the item text, never the delimiter. Two items can share a
				// start only when an item's text and the delimiter are both empty; they then share
				// one key, and the later data replaces the earlier.
				array[i] = GetRange(stringBuffer.length(), global::java.lang.String.instancehelper_length(items[i].getText()));
				_data.put(global::java.lang.Integer.toString(array[i].start), items[i].getData());
				stringBuffer.append(items[i].getText());
			}
			// The text is set before the ranges because setStyleRanges needs offsets that lie
			// within the current text.
			_text.setText(stringBuffer.toString());
			_text.setStyleRanges(array);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::org.eclipse.swt.custom.StyleRange GetApplyedStyleRange(int x)
		{
			global::org.eclipse.swt.custom.StyleRange[] styleRanges = _text.getStyleRanges();
			for (int i = 0; i < styleRanges.Length; i++)
			{
				// The end is inclusive, so an offset just after an item's last character still
				// matches it: in "Ann; Bob", offset 3 returns the first range and offset 4 returns
				// null. The first matching range wins.
				if (styleRanges[i].start <= x && x <= styleRanges[i].start + styleRanges[i].length)
				{
					return styleRanges[i];
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::org.eclipse.swt.custom.StyleRange GetRange(int start, int length)
		{
			global::org.eclipse.swt.custom.StyleRange styleRange = new global::org.eclipse.swt.custom.StyleRange();
			styleRange.start = start;
			styleRange.length = length;
			styleRange.underline = true;
			return styleRange;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::org.eclipse.swt.custom.StyleRange GetCurrentStyleRange()
		{
			global::org.eclipse.swt.graphics.Point selection = _text.getSelection();
			// Uses the start of the selection, which after a click on an item is that item's
			// start.
			return GetApplyedStyleRange(selection.x);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setWordWrap(bool wrap)
		{
			int wrap2 = (wrap ? 1 : 0);
			_text.setWordWrap(wrap2 != 0);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Add(string text)
		{
			// Appends plain text with no range of its own and no data entry.
			_text.setText(new global::java.lang.StringBuilder(global::java.lang.String.valueOf(_text.getText())).append(text).toString());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Add(string text, object data)
		{
			// The range starts at the old text length, which is where the appended text begins,
			// and that start becomes the data key.
			global::org.eclipse.swt.custom.StyleRange styleRange = GetRange(global::java.lang.String.instancehelper_length(_text.getText()), global::java.lang.String.instancehelper_length(text));
			_text.append(text);
			_text.setStyleRange(styleRange);
			_data.put(global::java.lang.Integer.toString(styleRange.start), data);
		}

		public interface IDataItem
		{
			object getData();

			string getText();
		}

		public interface IRemoveItem
		{
			void Remove(object obj);
		}

		internal class TextMouseListener : global::org.eclipse.swt.events.MouseAdapter
		{
			internal SelectedText _owner;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal TextMouseListener(SelectedText owner)
			{
				_owner = owner;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void mouseDown(global::org.eclipse.swt.events.MouseEvent e)
			{
				int offset;
				try
				{
					// A click at x 0 is treated as offset 0 without asking the control.
					offset = ((e.x != 0) ? _owner._text.getOffsetAtLocation(new global::org.eclipse.swt.graphics.Point(e.x, e.y)) : 0);
				}
				catch (global::java.lang.IllegalArgumentException)
				{
					// getOffsetAtLocation throws when the point is over no character; the text
					// length is used instead, so, because the end match is inclusive, an item that
					// ends the text is still selected.
					offset = _owner._text.getCharCount();
				}
				global::org.eclipse.swt.custom.StyleRange styleRange = _owner.GetApplyedStyleRange(offset);
				if (styleRange != null)
				{
					// Selecting the whole range lets the Delete handler find the item again
					// through the selection start.
					_owner._text.setSelection(styleRange.start, styleRange.start + styleRange.length);
				}
			}
		}

		internal class TextKeyListener : global::org.eclipse.swt.events.KeyAdapter
		{
			internal SelectedText _owner;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal TextKeyListener(SelectedText owner)
			{
				_owner = owner;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void keyPressed(global::org.eclipse.swt.events.KeyEvent e)
			{
				// Delete key: the control is read-only, so this only reports the item; the
				// listener decides whether it is removed.
				if (e.keyCode == global::org.eclipse.swt.SWT.DEL)
				{
					global::org.eclipse.swt.custom.StyleRange styleRange = _owner.GetCurrentStyleRange();
					if (styleRange == null)
					{
						return;
					}
					if (_owner._removeDataEvent != null)
					{
						// The key is built the same way as in Set and Add; the listener receives
						// null if no entry was stored for that start.
						_owner._removeDataEvent.Remove(_owner._data.@get(global::java.lang.Integer.toString(styleRange.start)));
					}
				}
			}
		}
	}
}
