/*
 * Offers a context-menu command that starts a K2 workflow on selected documents. The static
 * isEnabled check, also reused by isSingleHandled, requires K2 integration to be switched on, the
 * sidebar's current location to have K2 workflows, and every selected item to be a document and
 * not a custom item. When run, the action shows a StartWorkflowDialog bound to a view model of the
 * first selected item. Only when that dialog closes with OK does it start a StartWorkflowOperation
 * over the same model.
 */
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;
using com.daltedor.sharepoint.sidebar.operations;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	public class K2StartWorkflowAction : SidebarItemAction
	{
		public K2StartWorkflowAction(SideBarViewPart sidebar, ViewItem item)
		: base(sidebar, SideBarMessages.K2StartWorkFlowContextMenu, "top", item)
		{
		}

		/// <summary>
		/// Receives the model after the dialog has filled it in, so the operation starts with the
		/// user's choices.
		/// </summary>
		private void startWorkflow(K2StartWorkflowViewModel model)
		{
			StartWorkflowOperation startWorkflowOperation = new StartWorkflowOperation(_sidebar, model);
			((com.daltedor.common.OperationBase)startWorkflowOperation).start();
		}

		public static bool isEnabled(SideBarViewPart sidebar, ViewItem[] items)
		{
			int k2Enabled;
			// The workflow lookup is a call to K2ClientAPI, and the && only makes it when K2
			// integration is switched on.
			if (global::com.daltedor.configurations.K2Configuration.@K2Integration.isTrue() && K2StartWorkflowAction.hasK2WorkflowsInCurrentLocation(sidebar))
			{
				k2Enabled = 1;
			}
			else
			{
				k2Enabled = 0;
			}
			// The action is enabled when K2 is available, the selection is non-empty, every item
			// is a document item, and no item is a custom item. A mixed selection therefore
			// disables it.
			if (k2Enabled != 0 && global::com.daltedor.common.collections.JColl.hasElements((object[])items) && global::com.daltedor.common.collections.JColl.areAll((object[])items, (com.daltedor.common.collections.Predicate)new ViewItem.PredIsDocumentItem()) && global::com.daltedor.common.collections.JColl.areAll((object[])items, global::com.daltedor.common.collections.JPred.not((com.daltedor.common.collections.Predicate)new ViewItem.PredIsCustomItem())))
			{
				return true;
			}
			return false;
		}

		private static bool hasK2WorkflowsInCurrentLocation(SideBarViewPart sidebar)
		{
			ViewItem currentLocation = sidebar.getCurrentLocation();
			// A location without a site URL or a library ID cannot be looked up, so it is treated
			// as having no workflows.
			if (currentLocation != null && global::com.daltedor.common.JTextUtil.notEmpty(currentLocation.getSiteUrl()) && global::com.daltedor.common.JTextUtil.notEmpty(currentLocation.getLibraryId()))
			{
				int hasWorkflows;
				if (global::com.daltedor.common.collections.JColl.isNullOrEmpty((object[])global::com.daltedor.sharepoint.services.K2ClientAPI.Instance.getWorkflows(currentLocation.getSiteUrl(), currentLocation.getLibraryId())))
				{
					hasWorkflows = 0;
				}
				else
				{
					hasWorkflows = 1;
				}
				return hasWorkflows != 0;
			}
			return false;
		}

		protected internal override void doRun()
		{
			// Only the first selected item feeds the view model, even when isEnabled accepted
			// several items.
			K2StartWorkflowViewModel k2StartWorkflowViewModel = new K2StartWorkflowViewModel(getViewItems()[0]);
			StartWorkflowDialog startWorkflowDialog = new StartWorkflowDialog(_sidebar.getDialogsShell(), k2StartWorkflowViewModel);
			if (((global::org.eclipse.jface.window.Window)startWorkflowDialog).open() == Window.OK)
			{
				this.startWorkflow(k2StartWorkflowViewModel);
			}
		}

		/// <summary>
		/// Runs the same enablement rules on the single item this action was built for.
		/// </summary>
		protected internal override bool isSingleHandled()
		{
			return K2StartWorkflowAction.isEnabled(_sidebar, new ViewItem[]
			{
				getViewItem()
			});
		}
	}
}
