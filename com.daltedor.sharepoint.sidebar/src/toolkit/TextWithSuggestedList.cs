namespace com.daltedor.sharepoint.sidebar.toolkit
{
	using JTextUtil = com.daltedor.common.JTextUtil;
	using SWT = org.eclipse.swt.SWT;
	using StyleRange = org.eclipse.swt.custom.StyleRange;
	using StyledText = org.eclipse.swt.custom.StyledText;
	using Color = org.eclipse.swt.graphics.Color;
	using Image = org.eclipse.swt.graphics.Image;
	using Point = org.eclipse.swt.graphics.Point;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Display = org.eclipse.swt.widgets.Display;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;
	using Shell = org.eclipse.swt.widgets.Shell;
	using Table = org.eclipse.swt.widgets.Table;
	using TableItem = org.eclipse.swt.widgets.TableItem;

	/// <summary>
	/// A text field holding a list of items (terms, people, sites) written as their labels joined
	/// by a separator. While the user types, the labels starting with the word at the caret are
	/// offered in a list under the field; picking one puts the item in place of the word. Text
	/// that matches no item is kept as a "dummy" item the labels provider makes from it.
	/// </summary>
	public class TextWithSuggestedList : java.lang.Object
	{
		/// <summary>Where the caret goes after the items were written into the field.</summary>
		public enum CursorSettingStyle
		{
			END,
			WITH_KEY
		}

		/// <summary>Look and behaviour of the field; subclass to change any part.</summary>
		public class Style : java.lang.Object
		{
			protected internal virtual StyledText createStyledText(Composite parent, int style)
			{
				return new StyledText(parent, style);
			}

			public virtual int getTextStyle()
			{
				return SWT.BORDER | SWT.SINGLE;
			}

			public virtual int getMaxSuggestions()
			{
				return 10;
			}

			/// <summary>Colour of text that matched no item; null keeps the field's colour.</summary>
			public virtual Color getDummyColor()
			{
				return null;
			}

			public virtual bool getUnderline()
			{
				return false;
			}

			/// <summary>Text written after the last item.</summary>
			public virtual string getSuffix()
			{
				return "; ";
			}

			public virtual string[] getSeparators()
			{
				return new string[] { ";" };
			}

			public virtual CursorSettingStyle getCursorSettingStyle()
			{
				return CursorSettingStyle.END;
			}
		}

		private readonly ISuggestedListOwner _owner;
		private readonly ISuggestedLabelsProvider _labelsProvider;
		private readonly Style _style;
		private readonly StyledText _text;
		protected internal readonly java.util.List _selectedItems = new java.util.ArrayList();
		private Shell _popup;
		private Table _list;
		private object[] _suggestions = new object[0];
		private bool _settingText;
		private bool _disposed;

		public TextWithSuggestedList(ISuggestedListOwner owner, ISuggestedLabelsProvider labelsProvider, Composite parent, object[] initialValue, Style style)
		{
			_owner = owner;
			_labelsProvider = labelsProvider;
			_style = style ?? new Style();
			_text = _style.createStyledText(parent, _style.getTextStyle());
			TextListener listener = new TextListener(this);
			_text.addListener(SWT.Modify, listener);
			_text.addListener(SWT.KeyDown, listener);
			_text.addListener(SWT.FocusOut, listener);
			_text.addListener(SWT.Traverse, listener);
			_text.addListener(SWT.Dispose, listener);
			_labelsProvider.initialize();
			if (initialValue != null)
			{
				setValue(initialValue);
			}
		}

		/// <summary>The label the field shows for item.</summary>
		public virtual string getLabel(object item)
		{
			return _labelsProvider.getLabel(item);
		}

		public virtual StyledText getText()
		{
			return _text;
		}

		public virtual void setText(string text)
		{
			_settingText = true;
			try
			{
				_text.setText(JTextUtil.nullToEmpty(text));
			}
			finally
			{
				_settingText = false;
			}
		}

		/// <summary>The chosen items as the labels provider's typed array.</summary>
		public virtual object[] getSelectedItems()
		{
			return _labelsProvider.toArray(_selectedItems);
		}

		public virtual void setValue(object[] items)
		{
			_selectedItems.clear();
			if (items == null || items.Length == 0)
			{
				clearText();
				return;
			}
			foreach (object item in items)
			{
				if (item != null)
				{
					_selectedItems.add(item);
				}
			}
			setItemsToText();
		}

		/// <summary>True when some chosen item is only typed text that matched no item.</summary>
		public virtual bool hasNewItems()
		{
			java.util.Iterator it = _selectedItems.iterator();
			while (it.hasNext())
			{
				if (_labelsProvider.isDummy(it.next()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Puts item back as the only chosen item.</summary>
		public virtual void restoreDummy(object item)
		{
			setValue(new object[] { item });
		}

		public virtual void selectItem(object item)
		{
			selectItem(item, -1);
		}

		/// <summary>
		/// Puts item in place of the word being typed (at caret position pos, or the caret when pos
		/// is negative); a single-label field holds just this item.
		/// </summary>
		public virtual void selectItem(object item, int pos)
		{
			closeSuggestedList();
			if (_labelsProvider.isSingleLabel())
			{
				_selectedItems.clear();
				_selectedItems.add(item);
			}
			else
			{
				java.util.List items = parseItems(textWithoutCurrentWord(pos < 0 ? _text.getCaretOffset() : pos));
				if (!items.contains(item))
				{
					items.add(item);
				}
				_selectedItems.clear();
				_selectedItems.addAll(items);
			}
			setItemsToText();
		}

		/// <summary>Turns the field's text into items and tells the owner the value changed.</summary>
		public virtual void invokeApplyValue(bool isFocusLost, int reason)
		{
			applyText(_text.getText());
			_owner.applyValue(reason);
		}

		protected internal virtual void applyText(string text)
		{
			java.util.List items = parseItems(text);
			_selectedItems.clear();
			_selectedItems.addAll(items);
		}

		protected internal virtual void clearText()
		{
			setText("");
		}

		protected internal virtual bool quitOnTab(string text)
		{
			return true;
		}

		/// <summary>Writes the chosen items' labels into the field.</summary>
		protected internal virtual void setItemsToText()
		{
			string separator = _style.getSeparators()[0] + " ";
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			java.util.List ranges = new java.util.ArrayList();
			java.util.Iterator it = _selectedItems.iterator();
			while (it.hasNext())
			{
				object item = it.next();
				if (sb.length() > 0)
				{
					sb.append(separator);
				}
				string label = JTextUtil.nullToEmpty(_labelsProvider.getLabel(item));
				if (_labelsProvider.isDummy(item) || _style.getUnderline())
				{
					StyleRange range = new StyleRange();
					range.start = sb.length();
					range.length = label.Length;
					range.underline = _style.getUnderline();
					range.foreground = _labelsProvider.isDummy(item) ? _style.getDummyColor() : null;
					ranges.add(range);
				}
				sb.append(label);
			}
			if (_selectedItems.size() > 0 && !_labelsProvider.isSingleLabel())
			{
				sb.append(_style.getSuffix());
			}
			setText(sb.toString());
			_text.setStyleRanges((StyleRange[])ranges.toArray(new StyleRange[0]));
			if (_style.getCursorSettingStyle() == CursorSettingStyle.END || _text.isFocusControl())
			{
				_text.setCaretOffset(_text.getCharCount());
			}
		}

		private java.util.List parseItems(string text)
		{
			java.util.List items = new java.util.ArrayList();
			foreach (string part in splitWords(text))
			{
				string word = part.Trim();
				if (word.Length == 0)
				{
					continue;
				}
				object item = findChosen(word);
				if (item == null)
				{
					object[] matches = _labelsProvider.getMatchLabels(word);
					item = matches != null && matches.Length == 1 ? matches[0] : _labelsProvider.getDummyItem(word);
				}
				if (item != null && !items.contains(item))
				{
					items.add(item);
				}
			}
			return items;
		}

		private object findChosen(string label)
		{
			java.util.Iterator it = _selectedItems.iterator();
			while (it.hasNext())
			{
				object item = it.next();
				if (label.Equals(JTextUtil.nullToEmpty(_labelsProvider.getLabel(item)).Trim(), System.StringComparison.OrdinalIgnoreCase))
				{
					return item;
				}
			}
			return null;
		}

		private string[] splitWords(string text)
		{
			return JTextUtil.nullToEmpty(text).Split(_style.getSeparators(), System.StringSplitOptions.None);
		}

		private int currentWordStart(int caret)
		{
			string text = _text.getText();
			int start = 0;
			foreach (string sep in _style.getSeparators())
			{
				int i = caret <= 0 ? -1 : text.LastIndexOf(sep, System.Math.Min(caret, text.Length) - 1, System.StringComparison.Ordinal);
				if (i >= 0)
				{
					start = System.Math.Max(start, i + sep.Length);
				}
			}
			return start;
		}

		/// <summary>The word the caret is in, from the last separator to the caret.</summary>
		protected internal virtual string getCurrentWord()
		{
			int caret = System.Math.Min(_text.getCaretOffset(), _text.getCharCount());
			int start = System.Math.Min(currentWordStart(caret), caret);
			return _text.getText().Substring(start, caret - start).Trim();
		}

		private string textWithoutCurrentWord(int caret)
		{
			string text = _text.getText();
			caret = System.Math.Min(System.Math.Max(caret, 0), text.Length);
			int start = System.Math.Min(currentWordStart(caret), caret);
			int end = caret;
			while (end < text.Length && System.Array.IndexOf(_style.getSeparators(), text.Substring(end, 1)) < 0)
			{
				end++;
			}
			return text.Substring(0, start) + text.Substring(end);
		}

		/// <summary>Offers the labels starting with the word at the caret.</summary>
		protected internal virtual void showSuggestions()
		{
			string word = getCurrentWord();
			if (word.Length == 0)
			{
				closeSuggestedList();
				return;
			}
			openSuggestedList(word);
		}

		public virtual void openSuggestedList(string text)
		{
			object[] labels = _labelsProvider.getStartWithLabels(text, new SuggestionsCallback(this, text));
			fillSuggestions(labels);
		}

		internal virtual void fillSuggestions(object[] labels)
		{
			if (_disposed || _text.isDisposed())
			{
				return;
			}
			int max = _style.getMaxSuggestions();
			java.util.List shown = new java.util.ArrayList();
			if (labels != null)
			{
				foreach (object label in labels)
				{
					if (label != null && (max <= 0 || shown.size() < max))
					{
						shown.add(label);
					}
				}
			}
			_suggestions = shown.toArray();
			if (_suggestions.Length == 0)
			{
				closeSuggestedList();
				return;
			}
			ensurePopup();
			_list.removeAll();
			foreach (object item in _suggestions)
			{
				TableItem row = new TableItem(_list, SWT.NONE);
				row.setText(JTextUtil.nullToEmpty(_labelsProvider.getLabel(item)));
				if (_labelsProvider.hasImages())
				{
					Image image = _labelsProvider.getImage(item);
					if (image != null)
					{
						row.setImage(image);
					}
				}
			}
			_list.setSelection(0);
			Point location = _text.toDisplay(_text.getLocationAtOffset(_text.getCaretOffset()));
			int rowHeight = System.Math.Max(_list.getItemHeight(), 16);
			_popup.setBounds(location.x, location.y + _text.getLineHeight() + 2, System.Math.Max(_text.getSize().x, 200), rowHeight * _suggestions.Length + 6);
			_popup.setVisible(true);
		}

		private void ensurePopup()
		{
			if (_popup != null && !_popup.isDisposed())
			{
				return;
			}
			_popup = new Shell(_text.getShell(), SWT.ON_TOP | SWT.NO_TRIM | SWT.TOOL);
			_popup.setLayout(new org.eclipse.swt.layout.FillLayout());
			_list = new Table(_popup, SWT.SINGLE | SWT.FULL_SELECTION);
			PopupListener listener = new PopupListener(this);
			_list.addListener(SWT.DefaultSelection, listener);
			_list.addListener(SWT.MouseUp, listener);
		}

		public virtual bool suggestionsOpened()
		{
			return _popup != null && !_popup.isDisposed() && _popup.isVisible();
		}

		/// <summary>Index of the highlighted suggestion, -1 when the list is closed.</summary>
		public virtual int getSelectionIndex()
		{
			return suggestionsOpened() ? _list.getSelectionIndex() : -1;
		}

		/// <summary>Chooses the highlighted suggestion.</summary>
		protected internal virtual void selectFromSuggested()
		{
			int index = getSelectionIndex();
			if (index >= 0 && index < _suggestions.Length)
			{
				selectItem(_suggestions[index], _text.getCaretOffset());
			}
		}

		public virtual void closeSuggestedList()
		{
			if (_popup != null && !_popup.isDisposed())
			{
				_popup.setVisible(false);
			}
		}

		public virtual void dispose()
		{
			_disposed = true;
			if (_popup != null && !_popup.isDisposed())
			{
				_popup.dispose();
			}
			if (!_text.isDisposed())
			{
				_text.dispose();
			}
		}

		public virtual bool isDisposed()
		{
			return _disposed;
		}

		internal virtual void handleTextEvent(Event e)
		{
			switch (e.type)
			{
				case SWT.Modify:
					if (!_settingText)
					{
						showSuggestions();
					}
					break;
				case SWT.KeyDown:
					handleKey(e);
					break;
				case SWT.Traverse:
					if (e.detail == SWT.TRAVERSE_TAB_NEXT || e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
					{
						e.doit = quitOnTab(_text.getText());
					}
					else if (e.detail == SWT.TRAVERSE_RETURN || e.detail == SWT.TRAVERSE_ESCAPE)
					{
						e.doit = false;
					}
					break;
				case SWT.FocusOut:
					Display display = _text.getDisplay();
					display.asyncExec(new FocusOutRunnable(this));
					break;
				case SWT.Dispose:
					_disposed = true;
					if (_popup != null && !_popup.isDisposed())
					{
						_popup.dispose();
					}
					break;
			}
		}

		private void handleKey(Event e)
		{
			bool open = suggestionsOpened();
			if (open && (e.keyCode == SWT.ARROW_DOWN || e.keyCode == SWT.ARROW_UP))
			{
				int count = _list.getItemCount();
				int index = _list.getSelectionIndex() + (e.keyCode == SWT.ARROW_DOWN ? 1 : -1);
				_list.setSelection((index + count) % count);
				e.doit = false;
			}
			else if (e.character == '\r')
			{
				e.doit = false;
				if (open && getSelectionIndex() >= 0)
				{
					selectFromSuggested();
				}
				else
				{
					invokeApplyValue(false, ISuggestedListOwner.APPLY_REASON_ENTER_KEYPRESSED);
				}
			}
			else if (e.character == (char)27)
			{
				e.doit = false;
				if (open)
				{
					closeSuggestedList();
				}
				else
				{
					_owner.onCancel();
				}
			}
		}

		internal virtual void onFocusOut()
		{
			if (_disposed || _text.isDisposed() || _text.isFocusControl())
			{
				return;
			}
			if (_list != null && !_list.isDisposed() && _list.isFocusControl())
			{
				return;
			}
			closeSuggestedList();
			invokeApplyValue(true, ISuggestedListOwner.APPLY_REASON_UPDATE);
		}

		internal class TextListener : java.lang.Object, Listener
		{
			private readonly TextWithSuggestedList _owner;

			internal TextListener(TextWithSuggestedList owner)
			{
				_owner = owner;
			}

			public virtual void handleEvent(Event e)
			{
				_owner.handleTextEvent(e);
			}
		}

		internal class PopupListener : java.lang.Object, Listener
		{
			private readonly TextWithSuggestedList _owner;

			internal PopupListener(TextWithSuggestedList owner)
			{
				_owner = owner;
			}

			public virtual void handleEvent(Event e)
			{
				_owner.selectFromSuggested();
				_owner._text.setFocus();
			}
		}

		internal class FocusOutRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly TextWithSuggestedList _owner;

			internal FocusOutRunnable(TextWithSuggestedList owner)
			{
				_owner = owner;
			}

			public virtual void run()
			{
				_owner.onFocusOut();
			}
		}

		internal class SuggestionsCallback : java.lang.Object, ISuggestedLabelsProvider.Callback
		{
			private readonly TextWithSuggestedList _owner;
			private readonly string _word;

			internal SuggestionsCallback(TextWithSuggestedList owner, string word)
			{
				_owner = owner;
				_word = word;
			}

			public virtual void done(object[] labels)
			{
				Display display = Display.getDefault();
				display.asyncExec(new ShowLaterRunnable(_owner, _word, labels));
			}
		}

		internal class ShowLaterRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly TextWithSuggestedList _owner;
			private readonly string _word;
			private readonly object[] _labels;

			internal ShowLaterRunnable(TextWithSuggestedList owner, string word, object[] labels)
			{
				_owner = owner;
				_word = word;
				_labels = labels;
			}

			public virtual void run()
			{
				if (!_owner._disposed && !_owner._text.isDisposed() && _word.Equals(_owner.getCurrentWord()))
				{
					_owner.fillSuggestions(_labels);
				}
			}
		}
	}
}
