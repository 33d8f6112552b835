/*
 * Provides a single-line search box built on a styled text control, with an auto-completion popup,
 * optional field-aware syntax colouring and a hint shown while the box is empty. The inner helpers
 * all hook listeners on the shared _textBox. AutoCompletionHelper rebuilds and positions a popup
 * list of history entries, fields, operators and values on key, mouse and focus events.
 * SyntaxHighlightHelper re-parses the text on each change and restyles it, and WatermarkHelper
 * paints the hint and swaps fonts. Text-box events are re-raised on the editor itself: Modify and
 * KeyDown are suppressed while the "daltedor.IgnoreChanges" data key is set, and FocusOut is
 * deferred and filtered through _enableFocusOut.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.search.editor{
	/// <summary>
	/// Composite holding the text box; listeners of this editor receive Modify, KeyDown, FocusOut,
	/// Selection (an entry was applied or Enter pressed) and Collapse (Escape) events raised by the
	/// nested listener classes.
	/// </summary>
	public class SearchEditor:TightContainer{
		
		private static Logger Log = Logger.getLogger(typeof(SearchEditor).FullName);
		/// <summary>
		/// Static, so shared by every SearchEditor: both are set together on the first setText call
		/// of any instance and read by WatermarkPainter to switch between the hint font and the
		/// normal one.
		/// </summary>
		private static Font _italicFont;
		private static Font _regularFont;
		private StyledTextWithPopupMenu _textBox;
		private String _searchText;
		private WatermarkHelper _watermarkHelper;
		
		/// <summary>
		/// Always created by the constructor, so setFocus, isFocusControl and selectText use it
		/// without null checks.
		/// </summary>
		private  SearchEditor.AutoCompletionHelper _autoCompletionHelper;
		
		/// <summary>
		/// Created only when the fields provider returns a non-null field array, together with
		/// _parser; otherwise no highlighting is attached.
		/// </summary>
		private SyntaxHighlightHelper _syntaxHighlightHelper;
		private ISearchEditorConfig _config;
		/// <summary>
		/// Null when no fields are configured; updateItems then offers history entries only.
		/// </summary>
		private SearchEditorParser _parser;
		/// <summary>
		/// While false, FocusOutNotifier drops the deferred FocusOut event; updateItems clears it
		/// around showing the popup and FocusOutEnabler sets it back.
		/// </summary>
		private bool _enableFocusOut = true;
		/// <summary>
		/// Set by hideList and cleared when the text box loses focus; HideListRunnable hides the
		/// popup only if no hideList call happened in between.
		/// </summary>
		private bool _hideListEntered;
		/// <summary>
		/// Subtracted from the popup's x position in updateBounds.
		/// </summary>
		private int _parentSpacing;
		
		/// <summary>
		/// Global atom added once when the type is initialised, used as the name of a native window
		/// property set to 1 on each popup shell handle.
		/// </summary>
		private static readonly int SPIN_DLG_POPUP_KEY = OS.GlobalAddAtom(new TCHAR(0, "SPIN_DLG_POPUP_KEY", true));
		
		/// <summary>
		/// When auto-ellipsis is configured, the editor is disabled and the query is non-empty, the
		/// text is handed to AutoEllipsisListener instead and the caret is left untouched.
		/// </summary>
		public virtual void setText(String query)
		{
			// The static fonts are filled only once; _regularFont takes the font of whichever
			// editor first gets here.
			if (_italicFont == null || null == _regularFont)
			{
				_italicFont = JUIUtil.getItalicFont();
				_regularFont = getFont();
			}
			if (_config.isAutoEliipsisEnabled() && !isEnabled() && JTextUtil.notEmpty(query))
			{
				AutoEllipsisListener.addAutoEllipsis(_textBox, query);
				return;
			}
			// Clears any earlier ellipsis display before writing the plain text, then puts the
			// caret after the last character.
			AutoEllipsisListener.removeAutoEllipsis(_textBox);
			_textBox.setText(query);
			_textBox.setCaretOffset(query.Length);
		}

		public virtual String getText()
		{
			return _textBox.getText();
		}
		
		/// <summary>
		/// Order matters: _config must be set before the theme and hint are read, the text box must
		/// exist before any helper attaches listeners, and ModifyForwarder is registered before
		/// SyntaxHighlightHelper so a user edit is forwarded before highlighting sets the ignore
		/// key. The closing setText("") initialises the shared fonts.
		/// </summary>
		public SearchEditor(Composite parent, int style, ISearchEditorConfig config, int parentSpacing):base(parent, style)
		{
			JUIUtil.setCssClassName(this, "Edit");
			_parentSpacing = parentSpacing;
			_config = config;
			// SWT.SINGLE makes it a one-line field; it fills the editor horizontally and is
			// centred vertically.
			_textBox = new StyledTextWithPopupMenu(this, SWT.SINGLE);
			_textBox.setLayoutData(new GridData(SWT.FILL, GridData.CENTER, true, true));
			IFancyPopupListTheme iFancyPopupListTheme = _config.getTheme();
			setBackground(iFancyPopupListTheme.getColor(IFancyPopupListTheme.Colors.EditorBackground));
			_watermarkHelper = new WatermarkHelper(this, config.getWatermark());
			
			_textBox.addListener(SWT.Modify, new SearchEditor.ModifyForwarder(this));
			_textBox.addListener(SWT.KeyDown, new SearchEditor.KeyDownForwarder(this));
			_textBox.addListener(SWT.FocusOut, new SearchEditor.FocusOutForwarder(this));
			if (config.getSearchFieldsProvider().getFields() != null)
			{
				_parser = new SearchEditorParser(config.getSearchFieldsProvider());
				_syntaxHighlightHelper = new SearchEditor.SyntaxHighlightHelper(this);
			}
			_autoCompletionHelper = new SearchEditor.AutoCompletionHelper(this);
			setText("");
		}

		/// <summary>
		/// When auto-completion is on and JUIUtil.isControlParent reports the current focus control
		/// under this editor, focus is not moved; the suggestion list is refreshed and true is
		/// returned. Otherwise the usual Composite behaviour applies.
		/// </summary>
		public override bool setFocus()
		{
			if (_config.isAutoCompletionEnabled() && JUIUtil.isControlParent(this, getDisplay().getFocusControl()))
			{
				_autoCompletionHelper.updateItems();
				return true;
			}
			return base.setFocus();
		}

		/// <summary>
		/// Counts the popup shell as part of the editor, so focus inside the suggestion list still
		/// reports this editor as focused.
		/// </summary>
		public override bool isFocusControl()
		{
			if (!base.isFocusControl() && !_textBox.isFocusControl() && !_autoCompletionHelper.getPopup().isFocusControl())
				return false;
			return true;
		}

		/// <summary>
		/// Selects the whole content and, when it is non-empty, hides the suggestion popup; with
		/// empty text the popup is left as it is.
		/// </summary>
		public virtual void selectText()
		{
			_textBox.selectAll();
			if (JTextUtil.notEmpty(_textBox.getText()))
			{
				_autoCompletionHelper.hideList();
			}
		}

		/// <summary>
		/// Passing false makes later updateItems calls hide the popup even when suggestions exist;
		/// items are still computed.
		/// </summary>
		public virtual void enableAutocomplete(bool enabled)
		{
			_autoCompletionHelper.setKeepInvisible(!enabled);
		}

		public override String toString()
		{
			return getText();
		}

		/// <summary>
		/// Re-raises the text box's Modify events on the editor, except while SyntaxHighlightHelper
		/// has set the "daltedor.IgnoreChanges" data key during its own rewrites of the text.
		/// </summary>
		internal class ModifyForwarder : java.lang.Object, Listener
		{
			internal SearchEditor searchEditor;

			internal ModifyForwarder(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
			}

			public virtual void handleEvent(Event evt)
			{
				if (searchEditor._textBox.getData("daltedor.IgnoreChanges") == null)
				{
					searchEditor.notifyListeners(SWT.Modify, evt);
				}
			}
		}

		/// <summary>
		/// Same guard as ModifyForwarder, applied to KeyDown.
		/// </summary>
		internal class KeyDownForwarder : java.lang.Object, Listener
		{
			internal SearchEditor searchEditor;

			internal KeyDownForwarder(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
			}

			public virtual void handleEvent(Event evt)
			{
				if (searchEditor._textBox.getData("daltedor.IgnoreChanges") == null)
				{
					searchEditor.notifyListeners(SWT.KeyDown, evt);
				}
			}
		}

		/// <summary>
		/// Defers the reaction through JUIUtil.asyncExec, so focus is judged after it has settled,
		/// for instance on the popup list.
		/// </summary>
		internal class FocusOutForwarder : java.lang.Object, Listener
		{
			internal SearchEditor searchEditor;

			internal FocusOutForwarder(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
			}

			public virtual void handleEvent(Event evt)
			{
				JUIUtil.asyncExec(new SearchEditor.FocusOutNotifier(searchEditor));
			}
		}

		/// <summary>
		/// Fires the editor's FocusOut only if the text box still exists, reporting is enabled and
		/// the text box has not regained focus by the time this runs; a fresh empty Event is sent,
		/// not the original one.
		/// </summary>
		internal class FocusOutNotifier : java.lang.Object, java.lang.Runnable
		{
			internal SearchEditor searchEditor;

			internal FocusOutNotifier(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
			}

			public virtual void run()
			{
				if (JUIUtil.notDisposed(searchEditor._textBox) && searchEditor._enableFocusOut && !searchEditor._textBox.isFocusControl())
				{
					searchEditor.notifyListeners(SWT.FocusOut, new Event());
				}
			}
		}

		/// <summary>
		/// Queued by updateItems to re-enable FocusOut reporting after events already queued have
		/// been handled.
		/// </summary>
		private class FocusOutEnabler : java.lang.Object, java.lang.Runnable
		{
			internal SearchEditor searchEditor;

			internal FocusOutEnabler(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
			}

			public virtual void run()
			{
				searchEditor._enableFocusOut = true;
			}
		}

		/// <summary>
		/// Owns the suggestion popup, a borderless shell child of the editor's shell holding a
		/// FancyPopupList. updateItems rebuilds the items from the caret position, insertItem
		/// applies a chosen entry to the text, and the nested listeners drive both from text, list
		/// and shell events.
		/// </summary>
		internal class AutoCompletionHelper : java.lang.Object
		{
			
			private Shell _popup;
			
			private FancyPopupList _list;
			
			/// <summary>
			/// Set through enableAutocomplete; while true, updateItems hides rather than shows the
			/// popup.
			/// </summary>
			private bool _keepInvisible;
			
			internal SearchEditor searchEditor;
			
			public AutoCompletionHelper(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
				_keepInvisible = false;
				// SWT.NO_TRIM gives the popup shell no title bar or border; FillLayout lets the
				// list take the whole shell.
				_popup = new Shell(searchEditor.getShell(), SWT.NO_TRIM);
				_popup.setLayout(new FillLayout());
				OS.SetPropA(_popup.handle, (long)SPIN_DLG_POPUP_KEY, 1L);
				_list = new FancyPopupList(_popup, searchEditor._config);
				
				// The popup belongs to the editor's shell, not to the editor, so it and its list
				// are disposed explicitly when the editor is.
				searchEditor.addDisposeListener(new SearchEditor.AutoCompletionHelper.PopupDisposer(this));
				SearchEditor.AutoCompletionHelper.ShellDeactivateListener shellDeactivateListener = new SearchEditor.AutoCompletionHelper.ShellDeactivateListener(this);
				// Deactivating the main shell hides the popup and moving it repositions it; both
				// listeners are kept so ShellListenersRemover can detach them when the editor is
				// disposed.
				searchEditor.getShell().addListener(SWT.Deactivate, shellDeactivateListener);
				SearchEditor.AutoCompletionHelper.ShellMoveListener shellMoveListener = new SearchEditor.AutoCompletionHelper.ShellMoveListener(this);
				searchEditor.getShell().addListener(SWT.Move, shellMoveListener);
				
				searchEditor.addDisposeListener(new SearchEditor.AutoCompletionHelper.ShellListenersRemover(this, shellDeactivateListener, shellMoveListener));
				searchEditor._textBox.addListener(SWT.Resize, new SearchEditor.AutoCompletionHelper.TextResizeListener(this));
				_list.addListener(SWT.MouseDown, new SearchEditor.AutoCompletionHelper.ListMouseDownListener(this));
				searchEditor._textBox.addListener(SWT.KeyUp, new SearchEditor.AutoCompletionHelper.KeyUpListener(this));
				searchEditor._textBox.addListener(SWT.MouseDown, new SearchEditor.AutoCompletionHelper.MouseDownListener(this));
				
				searchEditor._textBox.addFocusListener(new SearchEditor.AutoCompletionHelper.TextFocusListener(this));
			}

			public virtual Shell getPopup()
			{
				return _popup;
			}

			public virtual void setKeepInvisible(bool invisible)
			{
				_keepInvisible = invisible;
			}

			/// <summary>
			/// History entries matching the text before the caret come first, followed by
			/// parser-based entries when a parser exists. The popup is shown only if there is at
			/// least one item, it is not kept invisible and auto-completion is enabled in the
			/// config; with no items or when kept invisible it is hidden. Nothing happens while the
			/// text box is not visible.
			/// </summary>
			internal void updateItems()
			{
				if (searchEditor._textBox.isVisible())
				{
					ArrayList arrayList = new ArrayList();
					int caretOffset = searchEditor._textBox.getCaretOffset();
					string prefix;
					if (caretOffset == 0)
					{
						prefix = "";
					}
					else
					{
						// StyledText.getText(start, end) takes an inclusive end, so this is
						// exactly the text before the caret: with caret 3 in "abcdef" it returns
						// "abc".
						prefix = searchEditor._textBox.getText(0, searchEditor._textBox.getCaretOffset() - 1);
					}
					string[] history = searchEditor._config.getHistory(prefix);
					for (int i = 0; i < history.Length; i++)
					{
						string e = history[i];
						arrayList.add(e);
					}
					if (searchEditor._parser != null)
					{
						addSpecialItems(arrayList, caretOffset, prefix, searchEditor._textBox.getText());
					}
					_list.setItems(arrayList.toArray());
					if (arrayList.size() > 0 && !_keepInvisible)
					{
                        try {
                            // FocusOutNotifier skips notifying while this is false. The finally
                            // restores it, after notifiers already queued have run, even if sizing
                            // or showing throws.
                            searchEditor._enableFocusOut = false;
                            updateBounds();
                            _popup.redraw();
                            // With auto-completion disabled the list is still filled and sized,
                            // just not made visible.
                            if (searchEditor._config.isAutoCompletionEnabled()) {
                                _popup.setVisible(true);
                            }
                        }
                        finally {
                            JUIUtil.asyncExec(new SearchEditor.FocusOutEnabler(searchEditor));
                        }
					}
					else
					{
						_popup.setVisible(false);
					}
				}
			}

			/// <summary>
			/// Finds the space-delimited word around index as a half-open range [start, end), or
			/// null for a negative index. For "ab cd" and index 4 the left scan stops on the space
			/// at 2, start moves to 3, and the right scan stops at the text end 5, giving "cd"; for
			/// index 2 it gives "ab" at [0, 2).
			/// </summary>
			private TextToken getTokenAt(string text, int index)
			{
				if (index < 0)
				{
					return null;
				}
				int start = index - 1;
				while (start > 0 && text[start] != ' ')
				{
					start--;
				}
				// The left scan ends on the space before the word, at 0, or at -1 when index is 0;
				// this step moves start onto the word's first character in the first and last
				// case.
				if (start == -1 || text[start] == ' ')
				{
					start++;
				}
				int end = index;
				while (end < text.Length && text[end] != ' ')
				{
					end++;
				}
				return new SearchEditor.AutoCompletionHelper.TextToken
				{
					start = start,
					end = end
				};
			}

			/// <summary>
			/// Parses the full text and picks the first token whose span, both ends included,
			/// contains the caret offset, so a caret just after a token still belongs to it;
			/// tokenIndex is that token's position in the list. What is suggested depends on the
			/// token's type.
			/// </summary>
			private void addSpecialItems(ArrayList items, int offset, string prefix, string fullText)
			{
				java.util.List list = searchEditor._parser.parse(fullText);
				Token token = null;
				int tokenIndex = 0;
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					Token token2 = (Token)iterator.next();
					if (token2.start <= offset && token2.start + token2.text.Length >= offset)
					{
						token = token2;
						break;
					}
					tokenIndex++;
				}
				// With no token at the caret, or free text there, field names are offered only if
				// the query is empty or ends with a value or free text; they are filtered by the
				// word at the caret and exclude fields already in the query.
				if (token == null || token.type == TokenType.FreeText)
				{
					TokenType tokenType = (list.size() <= 0) ? null : ((Token)list.get(list.size() - 1)).type;
					if (tokenType == null || tokenType == TokenType.Value || tokenType == TokenType.FreeText)
					{
						addNewFields(items, list, (token == null) ? "" : token.text.Trim());
					}
					return;
				}
				// For an operator token the preceding token's data is taken as the field, and that
				// field's possible values from the config are appended.
				if (token.type == TokenType.Operator)
				{
					SearchMetadata data = (SearchMetadata)((Token)list.get(tokenIndex - 1)).data;
					ISearchPossibleValues possibleValues = searchEditor._config.getPossibleValues(data);
					if (possibleValues != null)
					{
						IPossibleValue[] values = possibleValues.getValues();
						for (int i = 0; i < values.Length; i++)
						{
							IPossibleValue possibleValue = values[i];
							items.add(possibleValue);
						}
					}
				}
				else
				{
					if (token.type != TokenType.Field)
					{
						return;
					}
					// Caret from the field name's start up to just before its end: the field
					// itself is offered, so choosing it rewrites the name through insertField.
					if (token.start + token.text.Length > offset)
					{
						items.add(token.data);
						return;
					}
					// Caret at the end of the field name: operators that support this field are
					// offered, but only when there are at least two; a single match adds nothing.
					ArrayList arrayList = new ArrayList();
					ISearchOperator[] operators = searchEditor._config.getOperators();
					for (int j = 0; j < operators.Length; j++)
					{
						ISearchOperator iSearchOperator = operators[j];
						if (iSearchOperator.isFieldSupported((SearchMetadata)token.data))
						{
							arrayList.add(iSearchOperator);
						}
					}
					if (arrayList.size() > 1)
					{
						items.addAll(arrayList);
						return;
					}
				}
			}

			/// <summary>
			/// Maps the editor's bounds from its parent to display coordinates, gives the popup the
			/// editor's width and the list's preferred height for that width, and places it
			/// directly below the editor, shifted left by _parentSpacing.
			/// </summary>
			private void updateBounds()
			{
				Rectangle rectangle = searchEditor.getDisplay().map(searchEditor.getParent(), null, searchEditor.getBounds());
				int y = _list.computeSize(rectangle.width, SWT.DEFAULT).y;
				_popup.setSize(rectangle.width, y);
				_popup.setLocation(rectangle.x - searchEditor._parentSpacing, rectangle.y + rectangle.height);
			}

			/// <summary>
			/// Adds each configured field whose display name starts with prefix, ignoring case, and
			/// for which JColl.isAny finds no Field token with the same data in curTokens; an empty
			/// prefix therefore offers every field not yet used.
			/// </summary>
			private void addNewFields(ArrayList items, java.util.List curTokens, string prefix)
			{
				SearchMetadata[] fields = searchEditor._config.getSearchFieldsProvider().getFields();
				for (int i = 0; i < fields.Length; i++)
				{
					SearchMetadata sm = fields[i];
					if (JTextUtil.startsWithIgnoreCase(searchEditor._config.getSearchFieldsProvider().getDisplayKeyName(sm), prefix) && !JColl.isAny(curTokens, new SearchEditor.AutoCompletionHelper.FieldTokenPredicate(sm)))
					{
						items.add(sm);
					}
				}
			}

			/// <summary>
			/// Writes the field's display name followed by SideBarMessages.SearchOperator, then
			/// refreshes the suggestions. In an empty box it is simply inserted; otherwise the
			/// words left of the caret that together form part of fieldText are replaced.
			/// </summary>
			private void insertField(SearchMetadata _field)
			{
				string fieldText = searchEditor._config.getSearchFieldsProvider().getDisplayKeyName(_field) + SideBarMessages.SearchOperator;
				string currentText = searchEditor._textBox.getText();
				int caretOffset = searchEditor._textBox.getCaretOffset();
				if (caretOffset == 0 && searchEditor._textBox.getText().Length == 0)
				{
					searchEditor._textBox.insert(fieldText);
					searchEditor._textBox.setCaretOffset(fieldText.Length);
				}
				else
				{
					SearchEditor.AutoCompletionHelper.TextToken textToken = getTokenAt(currentText, caretOffset);
					int replaceStart = textToken.start;
					int end = textToken.end;
					// Each step tests the span from the candidate word's start to the caret word's
					// end, so it grows leftwards. With display name "Created By", text "created b"
					// and caret 9, "b" at [8,9) matches, then "created b" at [0,9) matches,
					// getTokenAt(-1) returns null, and [0,9) is replaced by fieldText.
					while (textToken != null && JTextUtil.containsIgnoreCase(fieldText, currentText.Substring(textToken.start, end - textToken.start)))
					{
						replaceStart = textToken.start;
						textToken = getTokenAt(currentText, replaceStart - 1);
					}
					// replaceStart is the start of the leftmost word that matched; if none matched, the
					// caret's own word is replaced.
					searchEditor._textBox.replaceTextRange(replaceStart, end - replaceStart, fieldText);
					searchEditor._textBox.setCaretOffset(replaceStart + fieldText.Length);
					// Also adjusts horizontal scrolling with the same index as the caret.
					searchEditor._textBox.setHorizontalIndex(replaceStart + fieldText.Length);
				}
				updateItems();
			}

			    /// <summary>
			    /// Inserts at the caret without replacing anything typed, moves the caret after the
			    /// inserted text and recomputes the suggestions for the new position.
			    /// </summary>
			    private void insertOperatorOrValue(string _text)
			    {
				        int caretOffset = searchEditor._textBox.getCaretOffset();
				        searchEditor._textBox.insert(_text);
				        searchEditor._textBox.setCaretOffset(caretOffset + _text.Length);
				        updateItems();
			    }

			/// <summary>
			/// Sets _hideListEntered before hiding, which tells a pending HideListRunnable that
			/// hiding has already been handled; the disposed check covers calls after the editor is
			/// gone.
			/// </summary>
			internal void hideList()
			{
				searchEditor._hideListEntered = true;
				if (!_popup.isDisposed())
				{
					_popup.setVisible(false);
				}
			}

			private bool isListVisible()
			{
				if (!_popup.isDisposed() && _popup.isVisible())
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Applies an entry by type: fields, operators and possible values are inserted and
			/// return false, so the list keeps guiding the query; any other object, such as a
			/// history string, replaces the whole text, closes the list and returns true, which
			/// callers take as a finished selection.
			/// </summary>
			private bool insertItem(object item)
			{
				if (item is SearchMetadata)
				{
					insertField((SearchMetadata)item);
				}
				else
				{
					if (item is ISearchOperator)
					{
						insertOperatorOrValue(((ISearchOperator)item).getName());
					}
					else
					{
						if (item is IPossibleValue)
						{
							insertOperatorOrValue(((IPossibleValue)item).getText());
						}
						else
						{
							searchEditor._textBox.setText(item.ToString());
							searchEditor._textBox.setCaretOffset(searchEditor._textBox.getText().Length);
							hideList();
							return true;
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Returns the history for the whole text, or an empty array if the config throws.
			/// </summary>
			private string[] getHistory()
			{
				try
				{
					return searchEditor._config.getHistory(searchEditor._textBox.getText());
				}
				catch (Exception)
				{
				}
				return new string[0];
			}

			/// <summary>
			/// Runs when the editor is disposed and disposes the list before its shell.
			/// </summary>
			internal class PopupDisposer : java.lang.Object, DisposeListener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal PopupDisposer(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				public virtual void widgetDisposed(DisposeEvent evt)
				{
					helper._list.dispose();
					helper._popup.dispose();
				}
			}

			/// <summary>
			/// Matches Field tokens whose data equals the given field; addNewFields uses it to
			/// leave out fields already in the query. The object overload casts to Token, so it
			/// expects tokens only.
			/// </summary>
			internal class FieldTokenPredicate : java.lang.Object, Predicate
			{
				private SearchMetadata _field;

				internal FieldTokenPredicate(SearchMetadata sm)
				{
					_field = sm;
				}

				public virtual bool evaluate(Token token)
				{
					if (token.type == TokenType.Field && _field.Equals(token.data))
					{
						return true;
					}
					return false;
				}

				public virtual bool evaluate(object obj)
				{
					return evaluate((Token)obj);
				}
			}

			internal class ShellDeactivateListener : java.lang.Object, Listener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal ShellDeactivateListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				public virtual void handleEvent(Event evt)
				{
					helper.hideList();
				}
			}

			internal class ShellMoveListener : java.lang.Object, Listener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal ShellMoveListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				/// <summary>
				/// Failures while repositioning on a shell move are swallowed.
				/// </summary>
				public virtual void handleEvent(Event evt)
				{
					try
					{
						helper.updateBounds();
					}
					catch (Exception)
					{
					}
				}
			}

			internal class ShellListenersRemover : java.lang.Object, DisposeListener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				private Listener _shellDeactivateListener;

				private Listener _shellMoveListener;

				internal ShellListenersRemover(SearchEditor.AutoCompletionHelper helper, Listener l1, Listener l2)
				{
					this.helper = helper;
					_shellDeactivateListener = l1;
					_shellMoveListener = l2;
				}

				/// <summary>
				/// Detaches both listeners from the editor's shell, so the shell no longer calls
				/// into this helper once the editor is disposed.
				/// </summary>
				public virtual void widgetDisposed(DisposeEvent evt)
				{
					helper.searchEditor.getShell().removeListener(SWT.Deactivate, _shellDeactivateListener);
					helper.searchEditor.getShell().removeListener(SWT.Move, _shellMoveListener);
				}
			}

			/// <summary>
			/// Keeps the popup aligned when the text box changes size, only while it is shown.
			/// </summary>
			internal class TextResizeListener : java.lang.Object, Listener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal TextResizeListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				public virtual void handleEvent(Event evt)
				{
					if (helper.isListVisible())
					{
						helper.updateBounds();
					}
				}
			}

			internal class ListMouseDownListener : java.lang.Object, Listener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal ListMouseDownListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				/// <summary>
				/// Clicking a list entry hides the popup, applies the entry and, for an entry that
				/// replaces the whole text, fires Selection on the editor; focus is then forced
				/// back to the text box if it still exists.
				/// </summary>
				public virtual void handleEvent(Event evt)
				{
					object item = helper._list.getItemAt(evt.x, evt.y);
					if (item == null)
					{
						return;
					}
					helper.hideList();
					if (helper.insertItem(item))
					{
						helper.searchEditor.notifyListeners(SWT.Selection, new Event());
					}
					if (!helper.searchEditor._textBox.isDisposed())
					{
						helper.searchEditor._textBox.forceFocus();
					}
				}
			}

			internal class KeyUpListener : java.lang.Object, Listener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal KeyUpListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				/// <summary>
				/// Handled on key release. Enter applies the selected entry if there is one and
				/// fires Selection unless it was a field, operator or value; with nothing selected
				/// Selection always fires, and doit is cleared. Escape hides the popup and always
				/// fires Collapse. Arrow and page keys move the list selection, and any other key
				/// recomputes the suggestions.
				/// </summary>
				public virtual void handleEvent(Event evt)
				{
					switch (evt.keyCode)
					{
					case SWT.CR:
					case SWT.KEYPAD_CR:
						bool notify = true;
						object selectedItem = helper._list.getSelectedItem();
						if (selectedItem != null)
						{
							notify = helper.insertItem(selectedItem);
						}
						if (notify)
						{
							helper.searchEditor.notifyListeners(SWT.Selection, new Event());
						}
						evt.doit = false;
						break;
					case SWT.ESC:
						if (helper.isListVisible())
						{
							helper.hideList();
						}
						helper.searchEditor.notifyListeners(SWT.Collapse, new Event());
						break;
					case SWT.ARROW_UP:
					case SWT.ARROW_DOWN:
					case SWT.PAGE_UP:
					case SWT.PAGE_DOWN:
						helper._list.handleArrowKey(evt.keyCode);
						break;
					default:
						helper.updateItems();
						break;
					}
				}
			}

			internal class MouseDownListener : java.lang.Object, Listener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal MouseDownListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				public virtual void handleEvent(Event evt)
				{
					helper.updateItems();
				}
			}

			internal class TextFocusListener : java.lang.Object, FocusListener
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal TextFocusListener(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				public virtual void focusGained(FocusEvent evt)
				{
					helper.updateItems();
				}

				/// <summary>
				/// The popup is not hidden at once: HideListRunnable is queued through
				/// JUIUtil.asyncExec with 100L and hides it only if hideList has not run meanwhile,
				/// for example from a click on a list entry.
				/// </summary>
				public virtual void focusLost(FocusEvent evt)
				{
					helper.searchEditor._hideListEntered = false;
					JUIUtil.asyncExec(100L, new SearchEditor.AutoCompletionHelper.HideListRunnable(helper));
				}
			}

			internal class HideListRunnable : java.lang.Object, java.lang.Runnable
			{
				internal SearchEditor.AutoCompletionHelper helper;

				internal HideListRunnable(SearchEditor.AutoCompletionHelper helper)
				{
					this.helper = helper;
				}

				public virtual void run()
				{
					if (!helper.searchEditor._hideListEntered)
					{
						helper.hideList();
					}
				}
			}

			/// <summary>
			/// Half-open word range [start, end) produced by getTokenAt.
			/// </summary>
			internal class TextToken : java.lang.Object
			{
				public int start;

				public int end;
			}
		}

		/// <summary>
		/// Restyles the whole text after every change by parsing it into tokens: operators, fields
		/// and values get their theme colours, anything else the plain text colour, and field
		/// tokens are also drawn bold.
		/// </summary>
		internal class SyntaxHighlightHelper : java.lang.Object, ModifyListener
		{
			
			private IFancyPopupListTheme _theme;
			
			internal SearchEditor searchEditor;
			
			public SyntaxHighlightHelper(SearchEditor searchEditor)
			{
				this.searchEditor = searchEditor;
				searchEditor._textBox.addModifyListener(this);
				_theme = searchEditor._config.getTheme();
			}

			private Color getColor(Token t)
			{
				if (t.type == TokenType.Operator)
				{
					return _theme.getColor(IFancyPopupListTheme.Colors.OperatorInEditor);
				}
				if (t.type == TokenType.Field)
				{
					return _theme.getColor(IFancyPopupListTheme.Colors.FieldInEditor);
				}
				if (t.type == TokenType.Value)
				{
					return _theme.getColor(IFancyPopupListTheme.Colors.ValueInEditor);
				}
				return _theme.getColor(IFancyPopupListTheme.Colors.TextInEditor);
			}

			private StyleRange getStyle(Token t)
			{
				// Font style 1 is SWT.BOLD, applied only to field tokens.
				return new StyleRange(t.start, t.text.Length, getColor(t), null, (t.type == TokenType.Field) ? 1 : 0);
			}

			/// <summary>
			/// The "daltedor.IgnoreChanges" data key is a reentrancy guard: the replacements below
			/// raise Modify again, and while the key is set this method returns at once and the
			/// forwarders pass nothing to the editor's listeners. The finally clears it even when
			/// parsing or replacing throws.
			/// </summary>
			public virtual void modifyText(ModifyEvent modifyEvent)
			{
				if (searchEditor._textBox.getData("daltedor.IgnoreChanges") != null)
				{
					return;
				}
				searchEditor._textBox.setData("daltedor.IgnoreChanges", "");
				try
				{
					java.util.List tokens = searchEditor._parser.parse(searchEditor._textBox.getText());
					ArrayList arrayList = new ArrayList();
					Iterator iterator = tokens.iterator();
					while (iterator.hasNext())
					{
						Token t = (Token)iterator.next();
						arrayList.add(getStyle(t));
						if (t.type == TokenType.Field)
						{
							// Each field token's range is rewritten with its own text; this runs
							// under the guard, so the resulting Modify events stay internal.
							searchEditor._textBox.replaceTextRange(t.start, t.text.Length, t.text);
						}
					}
					try
					{
						// A base range over the whole text resets it to the plain colour before
						// the token ranges are laid on top; errors here are logged and do not stop
						// the guard from being cleared.
						searchEditor._textBox.setStyleRange(new StyleRange(0, searchEditor._textBox.getText().Length, _theme.getColor(IFancyPopupListTheme.Colors.TextInEditor), null));
						searchEditor._textBox.setStyleRanges((StyleRange[])arrayList.toArray(new StyleRange[arrayList.size()]));
						searchEditor._textBox.showSelection();
					}
					catch (Exception exception)
					{
						Log.log(Level.SEVERE, "", exception);
					}
				}
				finally
				{
					searchEditor._textBox.setData("daltedor.IgnoreChanges", null);
				}
			}
		}

		/// <summary>
		/// Draws the configured hint in the empty text box and switches fonts. _userClicked records
		/// a mouse press in the box since the last focus loss; the hint stays visible while the box
		/// is empty and either unfocused or focused without such a click.
		/// </summary>
		internal class WatermarkHelper : java.lang.Object
		{
			
			private string _text;
			
			private bool _userClicked;
			
			internal SearchEditor searchEditor;
			
			public WatermarkHelper(SearchEditor searchEditor, string text)
			{
				this.searchEditor = searchEditor;
				// A null hint becomes an empty string.
				_text = JTextUtil.nullToEmpty(text);
				searchEditor._textBox.addListener(SWT.Paint, new SearchEditor.WatermarkHelper.WatermarkPainter(this));
				searchEditor._textBox.addListener(SWT.FocusOut, new SearchEditor.WatermarkHelper.FocusOutListener(this));
				searchEditor._textBox.addListener(SWT.MouseDown, new SearchEditor.WatermarkHelper.MouseDownListener(this));
				// Repaints on key, focus-in and focus-out so the hint appears or disappears as
				// those states change; FocusOutListener is added before it, so _userClicked is
				// already reset when the repaint is requested.
				SearchEditor.WatermarkHelper.RedrawListener redrawListener = new SearchEditor.WatermarkHelper.RedrawListener(this);
				searchEditor._textBox.addListener(SWT.KeyDown, redrawListener);
				searchEditor._textBox.addListener(SWT.FocusOut, redrawListener);
				searchEditor._textBox.addListener(SWT.FocusIn, redrawListener);
			}

			internal class WatermarkPainter : java.lang.Object, Listener
			{
				internal SearchEditor.WatermarkHelper helper;

				internal WatermarkPainter(SearchEditor.WatermarkHelper helper)
				{
					this.helper = helper;
				}

				/// <summary>
				/// Runs on every paint of the text box: draws the hint at the top-left corner in
				/// the theme's hint colour and switches to the italic font, or restores the regular
				/// font when no hint is shown. Fonts change only when the current one differs and
				/// the shared font has been set.
				/// </summary>
				public virtual void handleEvent(Event evt)
				{
					StyledTextWithPopupMenu textBox = helper.searchEditor._textBox;
					if (textBox.getText().Length == 0 && (!textBox.isFocusControl() || !helper._userClicked))
					{
						evt.gc.setForeground(helper.searchEditor._config.getTheme().getColor(IFancyPopupListTheme.Colors.EditorWaterMark));
						evt.gc.drawText(helper._text, 0, 0, SWT.DRAW_TRANSPARENT);
						if (_italicFont != null && !textBox.getFont().equals(_italicFont))
						{
							textBox.setFont(_italicFont);
						}
					}
					else
					{
						if (_regularFont != null && !textBox.getFont().equals(_regularFont))
						{
							textBox.setFont(_regularFont);
						}
					}
				}
			}

			internal class FocusOutListener : java.lang.Object, Listener
			{
				internal SearchEditor.WatermarkHelper helper;

				internal FocusOutListener(SearchEditor.WatermarkHelper helper)
				{
					this.helper = helper;
				}

				public virtual void handleEvent(Event evt)
				{
					helper._userClicked = false;
				}
			}

			internal class MouseDownListener : java.lang.Object, Listener
			{
				internal SearchEditor.WatermarkHelper helper;

				internal MouseDownListener(SearchEditor.WatermarkHelper helper)
				{
					this.helper = helper;
				}

				/// <summary>
				/// A click hides the hint even when focus is already in the box, so a repaint is
				/// requested at once.
				/// </summary>
				public virtual void handleEvent(Event evt)
				{
					helper._userClicked = true;
					helper.searchEditor._textBox.redraw();
				}
			}

			internal class RedrawListener : java.lang.Object, Listener
			{
				internal SearchEditor.WatermarkHelper helper;

				internal RedrawListener(SearchEditor.WatermarkHelper helper)
				{
					this.helper = helper;
				}

				public virtual void handleEvent(Event evt)
				{
					helper.searchEditor._textBox.redraw();
				}
			}
		}
	}
}
