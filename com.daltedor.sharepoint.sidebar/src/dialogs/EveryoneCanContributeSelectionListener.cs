/*
 * Writes the checkbox's checked state into the model's everyone-can-contribute flag on each
 * toggle. ShareDialogBase resets that flag to false whenever it builds an area with this checkbox.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class EveryoneCanContributeSelectionListener : org.eclipse.swt.events.SelectionAdapter
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Button checkbox;

		internal EveryoneCanContributeSelectionListener(ShareDialogBase owner, org.eclipse.swt.widgets.Button checkbox)
		{
			this.owner = owner;
			this.checkbox = checkbox;
		}

		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			((ShareDialogBaseModel)owner.getModel()).setEveryoneCanContribute(checkbox.getSelection());
		}
	}
}
