/*
 * Adds @mentions to a text box that has a suggestion list of people. showSuggestions records the
 * caret position when the list opens. When a person is chosen, setItemsToText reads that position
 * to replace the text typed after the last '@' with the person's title, and registers a Mention
 * with the helper. The provider's special search-directory and not-found entries start a directory
 * search or close the list and never become mentions. showSuggestions must run before
 * setItemsToText, because the latter reads _openedCaretOffset.
 */
using System;
using System.Text;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt.widgets;
using com.daltedor.social;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.jface.util;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.mentions
{
	using ISharingAssignment = com.daltedor.social.ISharingAssignment;
	using JTextUtil = com.daltedor.common.JTextUtil;
	
	[IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/toolkit/TextWithSuggestedList<Lcom/daltedor/social/ISharingAssignment;>;")]
	public class MentionsControl : TextWithSuggestedList
	{
		private MentionsProvider _provider;
		private MentionsHelper _helper;
		/// <summary>
		/// Caret offset captured when the suggestion list opened; it is where setItemsToText splits
		/// the text.
		/// </summary>
		private int _openedCaretOffset;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 110, 97, 67, 104, 111, 106, 111, 108, 109, 
			119, 111, 162, 111, 104, 194, 107})]
		public override void invokeApplyValue(bool isFocusLost, int reason)
		{
			// Only the first selected item is checked for the provider's special entries.
			object[] selectedItems = getSelectedItems();
			if (selectedItems != null && selectedItems.Length > 0)
			{
				ISharingAssignment person = (ISharingAssignment) selectedItems[0];
				if (_provider.isSearchDirectoryEntry(person))
				{
					// Starts a directory search, puts the entry's title in the box with the caret
					// at its end, then reopens the list filtered by that title instead of applying
					// it.
					_provider.searchDirectory();
					setText(person.Title);
					getText().setCaretOffset(java.lang.String.instancehelper_length(person.Title));
					openSuggestedList(person.Title);
					return;
				}
				if (_provider.isNotFoundEntry(person))
				{
					// A not-found entry closes the list and applies nothing.
					closeSuggestedList();
					return;
				}
			}
			base.invokeApplyValue(isFocusLost, reason);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 114, 129, 67, 148, 108, 184, 136, 137, 107})]
		public virtual void selectItem(ISharingAssignment selectedItem, int pos)
		{
			object item = selectedItem;
			if (_provider.isSearchDirectoryEntry((ISharingAssignment)item))
			{
				_provider.searchDirectory();
				// The search-directory entry is replaced by a new one built from the whole current
				// text before it reaches the base selection.
				item = _provider.createSearchDirectoryEntry(getText().getText());
			}
			getSelectedItems();
			base.selectItem(item, pos);
			// Applies at once, passing false for focus lost and 0 as the reason.
			invokeApplyValue(false, 0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Lcom/daltedor/sharepoint/sidebar/toolkit/ISuggestedListOwner<Lcom/daltedor/social/ISharingAssignment;>;Lcom/daltedor/sharepoint/sidebar/mentions/MentionsProvi" +
			"der;Lorg/eclipse/swt/widgets/Composite;[Lcom/daltedor/social/ISharingAssignment;Lcom/daltedor/sharepoint/sidebar/toolkit/TextWithSuggestedList$Style;Lcom/mainso" +
			"ft/sharepoint/sidebar/mentions/MentionsHelper;)V")]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 137, 162, 144, 104, 105})]
		public MentionsControl(ISuggestedListOwner owner, MentionsProvider provider, Composite parent, ISharingAssignment[] value, TextWithSuggestedList.Style style, MentionsHelper helper)
			: base(owner, provider, parent, value, style)
		{
			this._provider = provider;
			_helper = helper;
		}

		[IKVM.Attributes.LineNumberTable(32)]
		protected internal override bool quitOnTab(string text)
		{
			// Returns false for any text.
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 133, 130, 146, 105})]
		protected internal override void showSuggestions()
		{
			// Saved before the base opens the list, so the offset reflects the caret at opening
			// time.
			_openedCaretOffset = getText().getCaretOffset();
			base.showSuggestions();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 131, 130, 108, 109, 106, 113, 104, 101, 122, 
			138, 127, 4, 103, 170, 136, 194, 106})]
		protected internal override void applyText(string text)
		{
			// Handles Enter while the list is open: if the text up to the caret ends with
			// JTextUtil.NewLine, that newline is removed.
			if (suggestionsOpened())
			{
				int caretOffset = getText().getCaretOffset();
				string s = java.lang.String.instancehelper_substring(text, 0, caretOffset);
				if (java.lang.String.instancehelper_endsWith(s, JTextUtil.NewLine))
				{
					int index = getSelectionIndex();
					if (index >= 0)
					{
						// Example: "Hi @Jo" + newline + " x" with the caret after the newline
						// becomes "Hi @Jo x".
						string postfix = java.lang.String.instancehelper_substring(s, 0, java.lang.String.instancehelper_length(s) - java.lang.String.instancehelper_length(JTextUtil.NewLine));
						string res = java.lang.String.instancehelper_substring(text, caretOffset);
						getText().setText(new java.lang.StringBuilder().append(postfix).append(res).toString());
						// Selects the highlighted suggestion only when there is one; otherwise the
						// list just closes, and in both cases base.applyText is skipped.
						selectFromSuggested();
						closeSuggestedList();
					}
					else
					{
						closeSuggestedList();
					}
					return;
				}
			}
			base.applyText(text);
		}

		[IKVM.Attributes.LineNumberTable(72)]
		protected internal override void clearText()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 123, 98, 115, 125, 130, 104, 136, 111, 143, 
			137, 165, 140, 205, 241, 69, 146, 127, 14, 127, 0, 110, 
			124})]
		protected internal override void setItemsToText()
		{
			// Special provider entries leave the text unchanged and add no Mention.
			ISharingAssignment newMention = (ISharingAssignment)_selectedItems.get(0);
			if (_provider.isSearchDirectoryEntry(newMention) || _provider.isNotFoundEntry(newMention))
			{
				return;
			}
			StyledText textControl = getText();
			string allText = textControl.getText();
			string leftText = java.lang.String.instancehelper_substring(allText, 0, _openedCaretOffset);
			string rightText = java.lang.String.instancehelper_substring(allText, _openedCaretOffset);
			string overlappedText = newMention.Title;
			string overlapping = overlappedText;
			// Drops leading characters of the title until rightText starts with what remains; this
			// always ends, because the empty string is a prefix of any text. With title "John
			// Smith" and rightText "Smith there", the overlap is "Smith", and rightText becomes "
			// there".
			while (!java.lang.String.instancehelper_startsWith(rightText, overlapping))
			{
				overlapping = java.lang.String.instancehelper_substring(overlapping, 1);
			}
			rightText = java.lang.String.instancehelper_substring(rightText, java.lang.String.instancehelper_length(overlapping));
			// The new Mention's start index is not set here.
			_helper.addMention(new Mention(newMention));
			// Keeps leftText through its last '@' and appends the full title; "Hi @Joh" becomes
			// "Hi @John Smith". With no '@', lastIndexOf gives -1, so all of leftText is replaced.
			string leftWithMention = new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(leftText, 0, java.lang.String.instancehelper_lastIndexOf(leftText, "@") + 1)).append(overlappedText).toString();
			textControl.setText(new java.lang.StringBuilder().append(leftWithMention).append(rightText).toString());
			// Puts the caret right after the inserted title, at offset 14 in the example.
			textControl.setCaretOffset(java.lang.String.instancehelper_length(leftWithMention));
			// Scrolls so the line above the caret's line is the top visible line.
			textControl.setTopIndex(textControl.getContent().getLineAtOffset(textControl.getCaretOffset()) - 1);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[IKVM.Attributes.LineNumberTable(1)]
		public override void selectItem(object obj, int i)
		{
			// Untyped overload that casts the object and forwards it to the ISharingAssignment
			// version.
			selectItem((ISharingAssignment)obj, i);
		}
	}
}
