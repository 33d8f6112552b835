/*
 * Keeps the view model's invite-people flag and the optional message box in step with the Send
 * invite checkbox. On each selection it copies the checkbox state to both, so unchecking the box
 * turns invites off and disables the message.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;
using com.daltedor.sharepoint.sidebar.toolkit;
using java.lang;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SendInviteSelectionListener : SelectionAdapter
	{
		internal SPShareDialog dialog;
		internal SendInviteSelectionListener(SPShareDialog spsd)
		{
			dialog = spsd;
		}
		public override void widgetSelected(SelectionEvent e)
		{
			((ShareDialogBaseViewModel)SPShareDialog.accessViewModel(dialog)).setInvitePeople(SPShareDialog.accessSendInvite(dialog).getSelection());
			SPShareDialog.accessOptionalMessage(dialog).setEnabled(SPShareDialog.accessSendInvite(dialog).getSelection());
		}
	}
}
