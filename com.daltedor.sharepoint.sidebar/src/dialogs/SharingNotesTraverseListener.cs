/*
 * Makes Tab traversal in either direction leave the multi-line notes box by setting doit to true,
 * so the text control does not keep the key.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SharingNotesTraverseListener : java.lang.Object, org.eclipse.swt.events.TraverseListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		internal ShareDialogBase owner;

		internal SharingNotesTraverseListener(ShareDialogBase owner)
		{
			this.owner = owner;
		}

		public virtual void keyTraversed(org.eclipse.swt.events.TraverseEvent e)
		{
			if (e.detail == org.eclipse.swt.SWT.TRAVERSE_TAB_NEXT || e.detail == org.eclipse.swt.SWT.TRAVERSE_TAB_PREVIOUS)
			{
				e.doit = true;
			}
		}
	}
}
