/*
 * Extends JFace IAction with the menu group an action is placed in, and adds three nested
 * variants. FromOperation exposes the OperationMenuAction.ContextMenuOperation behind the action.
 * Sub supplies a display name and ImageDescriptor for a submenu. WithFabricImage supplies a
 * FabricImages value.
 */
using IKVM.Attributes;
using ikvm.lang;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;

namespace com.daltedor.sharepoint.sidebar.actions
{
	[Implements(new string[] { "org.eclipse.jface.action.IAction" })]
	public interface ContextMenuAction : IAction
	{
		string getMenuGroup();

		[Implements(new string[] { "com.daltedor.sharepoint.sidebar.actions.ContextMenuAction" })]
		public interface FromOperation : ContextMenuAction, IAction
		{
			global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation getOperation();
		}

		[Implements(new string[] { "com.daltedor.sharepoint.sidebar.actions.ContextMenuAction" })]
		public interface Sub : ContextMenuAction, IAction
		{
			string getSubMenuDisplayName();

			ImageDescriptor getSubMenuDescriptor();
		}

		[Implements(new string[] { "com.daltedor.sharepoint.sidebar.actions.ContextMenuAction" })]
		public interface WithFabricImage : ContextMenuAction, IAction
		{
			global::com.daltedor.common.FabricImages getFabricImage();
		}
	}
}
