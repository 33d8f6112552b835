/*
 * Attached to each tag's delete action in the share-with list. It removes that tag's assignment
 * from the model and then rebuilds the whole tag list from the model.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class RemoveAssignmentSelectionListener : org.eclipse.swt.events.SelectionAdapter
	{
		internal ShareDialogBase owner;

		private com.daltedor.social.ISharingAssignment assignment;

		internal RemoveAssignmentSelectionListener(ShareDialogBase owner, com.daltedor.social.ISharingAssignment assignment)
		{
			this.owner = owner;
			this.assignment = assignment;
		}

		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			((ShareDialogBaseModel)owner.getModel()).removeUserProfileToShare(assignment);
			owner.refreshPeopleOrCommunityToShareList();
		}
	}
}
