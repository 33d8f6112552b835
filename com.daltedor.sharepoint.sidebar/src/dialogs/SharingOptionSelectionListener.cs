/*
 * Listens on each share-option radio button, for both normal and default selection. SWT also fires
 * an event for the radio button being deselected, so only the button that is now selected acts.
 * Its stored option number chooses the area to build.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SharingOptionSelectionListener : java.lang.Object, org.eclipse.swt.events.SelectionListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		internal ShareDialogBase owner;

		private org.eclipse.swt.widgets.Composite composite;

		internal SharingOptionSelectionListener(ShareDialogBase owner, org.eclipse.swt.widgets.Composite composite)
		{
			this.owner = owner;
			this.composite = composite;
		}

		private void switchSharingOption(org.eclipse.swt.events.SelectionEvent e)
		{
			org.eclipse.swt.widgets.Button button = (org.eclipse.swt.widgets.Button)e.widget;
			if (button.getSelection())
			{
				int num = ((java.lang.Integer)button.getData()).intValue();
				// The area is switched first, with changed true so the shell is repacked. The
				// model's option is updated after that, and the people list is refreshed last.
				ShareDialogBase.accessSwitchSharingOption(owner, composite, num, true);
				((ShareDialogBaseModel)owner.getModel()).setShareOption(num);
				owner.refreshPeopleOrCommunityToShareList();
			}
		}

		public virtual void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			switchSharingOption(e);
		}

		public virtual void widgetDefaultSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			switchSharingOption(e);
		}
	}
}
