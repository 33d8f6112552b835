/*
 * Creates a drop-down "create new" action whose entries come from an actions provider. It is
 * enabled only when that provider currently yields at least one action, and it reports "new" as
 * its menu group.
 */
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using com.daltedor.sharepoint.sidebar.actions;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	public class NewDocumentAction : DropMenuExtProviderAction, ContextMenuAction, IAction
	{
		public NewDocumentAction(DropMenuSingleButtonActionBase.IActionsProvider actionsProvider, bool forToolbarOnly)
		: base(0, actionsProvider, null, forToolbarOnly)
		{
			// Both the normal and the disabled icon come from FabricImages.createNew with the
			// General image type.
			ImageDescriptor descriptor = global::com.daltedor.common.FabricImages.createNew.getDescriptor(global::com.daltedor.common.ImgType.General);
			((AbstractAction)this).setImageDescriptor(descriptor);
			ImageDescriptor disabledDescriptor = global::com.daltedor.common.FabricImages.createNew.getDisabledDescriptor(global::com.daltedor.common.ImgType.General);
			((AbstractAction)this).setDisabledImageDescriptor(disabledDescriptor);
			((AbstractAction)this).setToolTipText(SideBarMessages.CreateNewTitle);
			((AbstractAction)this).setText(SideBarMessages.CreateNew);
		}

		public virtual string getMenuGroup()
		{
			return "new";
		}

		/// <summary>
		/// The provider is asked again on each check, so enablement follows whatever actions it
		/// returns at that moment.
		/// </summary>
		public override bool isEnabled()
		{
			return global::com.daltedor.common.collections.JColl.hasElements((object[])this.getActionsProvider().provideActions());
		}
	}
}
