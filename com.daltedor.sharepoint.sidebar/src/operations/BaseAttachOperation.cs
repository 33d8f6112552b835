/*
 * Shared base for attach operations; it enables them only for document items that pass the
 * subclass hook, and only while a message is being composed. Failures are reported through the
 * sidebar with a common attach-failure message.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract class BaseAttachOperation : SidebarItemsOperation.ContextMenu
	{
		public BaseAttachOperation(SideBarViewPart sidebar, string name, params com.daltedor.sharepoint.view.ViewItem[] items) : base(name, sidebar, 0, items)
		{
		}

		/// <summary>
		/// Default allows every item; subclasses narrow it.
		/// </summary>
		protected internal virtual bool areItemsAllowed()
		{
			return true;
		}

		public override bool isEnabled()
		{
			if (com.daltedor.sharepoint.view.ViewItem.itemsAreDocs(_items) && areItemsAllowed())
			{
				// In explorer mode the Outlook connector must also report compose mode; otherwise
				// the operation stays disabled.
				if (_sidebar.isExplorer())
				{
					if (com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().isExplorerInComposeMode())
					{
						return true;
					}
				}
				else if (_sidebar.isCompose())
				{
					return true;
				}
			}
			return false;
		}

		protected internal override void onUIError(global::System.Exception e)
		{
			_sidebar.informOnFailure(e, Messages.AttachOperationFailure);
		}
	}
}
