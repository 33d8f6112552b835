/*
 * Adapts the toolkit's suggestion text field to the share dialog. When the pick is the provider's
 * search-directory entry, it starts a directory search and reopens the list instead of applying a
 * value. After every pick it applies the value at once and, if the dialog asked for it, restores
 * the previous selection.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SearchTextWithSuggestedList : com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList
	{
		internal ShareDialogBase owner;

		internal SearchTextWithSuggestedList(ShareDialogBase owner, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedListOwner suggestedListOwner, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider labelsProvider, org.eclipse.swt.widgets.Composite parent, com.daltedor.social.ISharingAssignment[] initialValue, com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList.Style style)
			: base(suggestedListOwner, labelsProvider, parent, initialValue, style)
		{
			this.owner = owner;
		}

		public override void invokeApplyValue(bool isFocusLost, int reason)
		{
			object[] selectedItems = getSelectedItems();
			if (null != selectedItems && 0 < selectedItems.Length)
			{
				com.daltedor.social.ISharingAssignment sharingAssignment = (com.daltedor.social.ISharingAssignment)selectedItems[0];
				// For a search-directory entry, the field shows the entry's Title with the caret
				// at its end and reopens the list for that text. The base apply is skipped.
				if (owner.suggestedLabelsProvider.isSearchDirectoryEntry(sharingAssignment))
				{
					owner.suggestedLabelsProvider.searchDirectory();
					setText(sharingAssignment.Title);
					getText().setCaretOffset(sharingAssignment.Title.Length);
					openSuggestedList(sharingAssignment.Title);
					return;
				}
			}
			base.invokeApplyValue(isFocusLost, reason);
		}

		public virtual void selectItem(com.daltedor.social.ISharingAssignment selectedItem, int pos)
		{
			object obj = selectedItem;
			if (owner.suggestedLabelsProvider.isSearchDirectoryEntry((com.daltedor.social.ISharingAssignment)obj))
			{
				owner.suggestedLabelsProvider.searchDirectory();
				// The search-directory pick is replaced by a new entry built from the text
				// currently typed.
				obj = owner.suggestedLabelsProvider.createSearchDirectoryEntry(getText().getText());
			}
			// The previous selection is read before base.selectItem replaces it, so it can be
			// restored if SearchSuggestedListOwner rejected a public community.
			object[] selectedItems = ShareDialogBase.accessSearchPeopleOrCommunityControl(owner).getSelectedItems();
			base.selectItem(obj, pos);
			// Applies the new selection right away, with isFocusLost false and reason 0.
			invokeApplyValue(false, 0);
			if (ShareDialogBase.accessRestoreText(owner) && null != selectedItems && 0 < selectedItems.Length)
			{
				ShareDialogBase.accessSetRestoreText(owner, false);
				restoreDummy((com.daltedor.social.ISharingAssignment)selectedItems[0]);
			}
		}

		public override void selectItem(object obj, int i)
		{
			selectItem((com.daltedor.social.ISharingAssignment)obj, i);
		}
	}
}
