/*
 * Copies the sharing-notes box into the model on every edit, so the model's notes always hold the
 * box's full text, which okPressed length-checks through the view model.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SharingNotesModifyListener : java.lang.Object, org.eclipse.swt.events.ModifyListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Text notesText;

		internal SharingNotesModifyListener(ShareDialogBase owner, org.eclipse.swt.widgets.Text notesText)
		{
			this.owner = owner;
			this.notesText = notesText;
		}

		public virtual void modifyText(org.eclipse.swt.events.ModifyEvent e)
		{
			((ShareDialogBaseModel)owner.getModel()).setSharingNotes(notesText.getText());
		}
	}
}
