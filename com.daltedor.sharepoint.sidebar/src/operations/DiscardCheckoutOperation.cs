/*
 * Discards the checkout of one or more selected documents from a sidebar menu entry. The action is
 * enabled only when there are items and each one is a DocumentItem that reports it can discard its
 * checkout. Starting it asks the user to confirm, then run passes each item to an adapter that
 * reverts unsaved metadata before undoing the checkout. Per-item failures are handled by the
 * adapter's base, while onUIError reports a failure of the run as a whole. A refresh follows only
 * when a current location was given and the items are visible there.
 */
using System;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;


namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Registers the class as an update action on documents in the complex document action group.
	/// </summary>
	[global::com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(complextName = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName.__Enum.ComplexDocumentAction, type = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.__Enum.Update, item = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.__Enum.Document, marketing = true)]
	public class DiscardCheckoutOperation : global::com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation, global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation
	{
		private global::com.daltedor.sharepoint.view.ViewItem[] _items;

		/// <summary>
		/// Set once in the constructor: true only when a current location was passed, so a null
		/// location means refreshIsNeeded always returns false.
		/// </summary>
		private bool _refresh;

		private global::com.daltedor.sharepoint.view.ViewItem _currentLocation;

		public DiscardCheckoutOperation(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.sharepoint.view.ViewItem currentLocation, global::com.daltedor.sharepoint.view.ViewItem[] items) : base(SideBarMessages.DiscardCheckOutDocument, sidebar, 0)
		{
			_items = items;
			_refresh = ((object)currentLocation != null);
			_currentLocation = currentLocation;
		}

		/// <summary>
		/// Explicit interface members forward to the class's own getName and start, so the context
		/// menu and the sidebar share one code path.
		/// </summary>
		string global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation.getName()
		{

			return getName();
		}

		bool global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation.start()
		{

			return start();
		}

		public virtual global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction createAction()
		{
			// OperationMenuAction's static setup runs before the menu entry is built with the
			// Cancel image.
			global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ClassInit();
			return new global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction(this, "checkIn", SideBarMessages.MenuDiscardCheckOut, global::com.daltedor.common.FabricImages.Cancel);
		}

		protected internal override bool onUIStart()
		{
			// Proceeds only when the dialog answers Yes and the base start also succeeds; any other
			// answer cancels before run is reached.
			return (JUIUtil.openQuestionMessageBox(SideBarMessages.TitleDiscardCheckOut, SideBarMessages.AreYouSureDiscardCheckout, _sidebar.getDialogsShell(), false, false, 1) == org.eclipse.swt.SWT.YES && base.onUIStart());
		}

		protected internal override void run()
		{
			base.run();
			// Each element of _items reaches DiscardCheckoutAdapter.run; the ExceptLast setting
			// and the failure message go to the adapter's base, which governs the prompt after a
			// failing item.
			applyForAll(_items, new global::com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation.DiscardCheckoutAdapter(this, this, SideBarMessages.TitleDiscardCheckOut, "", SideBarMessages.DiscardCheckOutFailedFor, global::com.daltedor.common.patterns.AskContinueOnError.AskContinue.ExceptLast));
		}

		protected internal override void onUIError(global::System.Exception e)
		{
			_sidebar.informOnFailure(e, SideBarMessages.FailedToDiscardCheckOutAll);
		}

		protected internal override bool refreshIsNeeded()
		{
			// Example: with a null location, _refresh is false, so the && skips the visibility
			// check and no refresh happens.
			return _refresh && isVisibleInCurrentLocation(_currentLocation);
		}

		public virtual bool isEnabled()
		{
			// hasElements is checked first, so an empty selection disables the action; otherwise
			// every item must pass CanDiscardCheckoutPredicate.
			return JColl.hasElements(_items) && JColl.areAll(_items, new global::com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation.CanDiscardCheckoutPredicate(this));
		}

		static DiscardCheckoutOperation()
		{
			global::com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation.ClassInit();
		}

		internal class DiscardCheckoutAdapter : global::com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation _owner;

			internal DiscardCheckoutAdapter(global::com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation owner, global::com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation operationHost, global::System.String operation, global::System.String destination, global::System.String action, global::com.daltedor.common.patterns.AskContinueOnError.AskContinue askContinue) : base(operationHost, operation, destination, action, askContinue)
			{
				_owner = owner;
			}

			protected internal override void run(object obj)
			{
				// Items arrive as object and are cast to ViewItem, so _items must hold only
				// ViewItem instances.
				run((global::com.daltedor.sharepoint.view.ViewItem)obj);
			}

			protected internal virtual void run(global::com.daltedor.sharepoint.view.ViewItem item)
			{
				// Unsaved metadata edits are reverted before the checkout is undone, so no dirty
				// state is left on the item; items with null metadata skip this step.
				if (item.getMetadata() != null && item.getMetadata().isDirty())
				{
					item.getMetadata().revert();
				}

				((global::com.daltedor.contentlibrary.Document)item.getContentNode()).undoCheckOut();
			}
		}

		internal class CanDiscardCheckoutPredicate : global::java.lang.Object, global::com.daltedor.common.collections.Predicate
		{
			internal global::com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation _owner;

			internal CanDiscardCheckoutPredicate(global::com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation owner)
			{
				_owner = owner;
			}

			public virtual bool evaluate(object obj)
			{

				return evaluate((global::com.daltedor.sharepoint.view.ViewItem)obj);
			}

			public virtual bool evaluate(global::com.daltedor.sharepoint.view.ViewItem item)
			{
				// Any item that is not a DocumentItem fails the test, so a mixed selection
				// disables the whole action.
				return item is global::com.daltedor.sharepoint.view.DocumentItem && ((global::com.daltedor.sharepoint.view.DocumentItem)item).canDiscardCheckOut();
			}
		}
	}
}
