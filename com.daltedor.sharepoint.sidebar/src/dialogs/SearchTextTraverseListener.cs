/*
 * Makes Escape in the search field perform its traversal by setting doit to true. Every other
 * traversal keeps the doit value it arrived with.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SearchTextTraverseListener : java.lang.Object, org.eclipse.swt.events.TraverseListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		internal ShareDialogBase owner;

		internal SearchTextTraverseListener(ShareDialogBase owner)
		{
			this.owner = owner;
		}

		public virtual void keyTraversed(org.eclipse.swt.events.TraverseEvent e)
		{
			if (e.detail == org.eclipse.swt.SWT.TRAVERSE_ESCAPE)
			{
				e.doit = true;
			}
		}
	}
}
