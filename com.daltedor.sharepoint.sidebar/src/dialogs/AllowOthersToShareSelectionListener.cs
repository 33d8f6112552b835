/*
 * Copies the checkbox's checked state into the model's allow-others-to-share flag on every
 * selection, so the model always matches the checkbox built in the people-or-community area.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class AllowOthersToShareSelectionListener : org.eclipse.swt.events.SelectionAdapter
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Button checkbox;

		internal AllowOthersToShareSelectionListener(ShareDialogBase owner, org.eclipse.swt.widgets.Button checkbox)
		{
			this.owner = owner;
			this.checkbox = checkbox;
		}

		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			((ShareDialogBaseModel)owner.getModel()).setAllowOthersToShare(checkbox.getSelection());
		}
	}
}
