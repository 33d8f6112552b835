/*
 * Keeps the wrapping public-notes label as wide as the current sharing option area. On every
 * resize of that area, the label's GridData width hint is set to the area's current width.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class PublicNotesResizeListener : org.eclipse.swt.events.ControlAdapter
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.layout.GridData notesLayoutData;

		internal PublicNotesResizeListener(ShareDialogBase owner, org.eclipse.swt.layout.GridData notesLayoutData)
		{
			this.owner = owner;
			this.notesLayoutData = notesLayoutData;
		}

		public override void controlResized(org.eclipse.swt.events.ControlEvent e)
		{
			notesLayoutData.widthHint = ShareDialogBase.accessSharingOptionControl(owner).getSize().x;
		}
	}
}
