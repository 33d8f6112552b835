/*
 * Eclipse view action that opens the About dialog over the sidebar view's dialog shell, then
 * returns focus to the view. It keeps the view given to init only when that view is a
 * SideBarViewPart, and dispose drops it, after which run does nothing.
 */
using IKVM.Attributes;
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.ui;
using org.eclipse.ui.actions;
using com.daltedor.sharepoint.sidebar.dialogs;

namespace com.daltedor.sharepoint.sidebar.@internal.actions 
{

	public class AboutAction : ActionDelegate, IViewActionDelegate
	{
		[LineNumberTable(11)]
		public AboutAction()
		{
		}

		[LineNumberTable(new byte[] { 159, 138, 98, 137, 119, 136, 142 })]
		public override void run(IAction action)
		{
			// Null when init got another kind of view or dispose has run.
			if (part != null)
			{
				new AboutDialog(((SideBarViewPart)part).getDialogsShell()).open();
				((SideBarViewPart)part).setFocus();
			}
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 105, 109 })]
		public virtual void init(IViewPart part)
		{
			if (part is SideBarViewPart)
			{
				this.part = (SideBarViewPart)part;
			}
		}

		[LineNumberTable(new byte[] { 159, 134, 130, 104 })]
		public override void dispose()
		{
			part = null;
		}

		void IActionDelegate.selectionChanged(IAction action, ISelection selection)
		{
			this.selectionChanged(action, selection);
		}

		private SideBarViewPart part;
	}
}
