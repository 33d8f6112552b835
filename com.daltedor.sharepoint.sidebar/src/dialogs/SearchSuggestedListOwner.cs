/*
 * Receives the search field's apply and cancel callbacks and turns the first selected suggestion
 * into a share-with entry. A non-dummy pick must pass three checks, and each failure shows an
 * error and returns. The pick must not be the current user, must not be the item's author, and
 * must not be a public community while the item is not shared publicly and the public option is
 * disabled. A pick that passes is added with the permission chosen in the permissions combo.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SearchSuggestedListOwner : java.lang.Object, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedListOwner
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Combo permissionsCombo;

		internal SearchSuggestedListOwner(ShareDialogBase owner, org.eclipse.swt.widgets.Combo permissionsCombo)
		{
			this.owner = owner;
			this.permissionsCombo = permissionsCombo;
		}

		public virtual void applyValue(int reason)
		{
			object[] selectedItems = ShareDialogBase.accessSearchPeopleOrCommunityControl(owner).getSelectedItems();
			com.daltedor.social.ISharingAssignment sharingAssignment = null;
			if (null != selectedItems && 0 < selectedItems.Length)
			{
				sharingAssignment = (com.daltedor.social.ISharingAssignment)selectedItems[0];
				// Dummy suggestions skip all checks and are never added to the model.
				if (!owner.suggestedLabelsProvider.isDummy(sharingAssignment))
				{
					if (((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).isCurrentUser(sharingAssignment))
					{
						com.daltedor.common.JUIUtil.openErrorMessageBox(owner.getShell().getText(), ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getCannotShareWithYourselfMessage(), owner.getShell());
						ShareDialogBase.accessClearSearchPeopleOrCommunityControl(owner);
						return;
					}
					if (!ShareDialogBase.accessCheckShareWithOwner(owner, sharingAssignment))
					{
						return;
					}
					if (ShareDialogBaseModel.isPublicCommunity(sharingAssignment) && !((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).isSharedPublic() && !((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).isSharePublicOptionEnabled())
					{
						com.daltedor.common.JUIUtil.openErrorMessageBox(owner.getShell().getText(), ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getCannotShareWithPublicCommunityMessage(), owner.getShell());
						// Instead of clearing the field, this sets the restore flag, so
						// SearchTextWithSuggestedList.selectItem puts the previous selection back.
						ShareDialogBase.accessSetRestoreText(owner, true);
						return;
					}
					int num = ((null == permissionsCombo) ? 0 : ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getAvailablePermissions()[permissionsCombo.getSelectionIndex()]);
					ShareDialogBase.accessApplySelection(owner, sharingAssignment, num);
				}
			}
			// Any selected entry except a text dummy entry clears the field afterwards. This
			// includes dummies that were not applied.
			if (null != sharingAssignment && !owner.suggestedLabelsProvider.isTextDummyEntry(sharingAssignment))
			{
				ShareDialogBase.accessClearSearchPeopleOrCommunityControl(owner);
			}
		}

		public virtual void onCancel()
		{
			ShareDialogBase.accessClearSearchPeopleOrCommunityControl(owner);
		}

		/// <summary>
		/// Losing focus changes neither the field nor the model.
		/// </summary>
		public virtual void onFocusLost()
		{
		}
	}
}
