/*
 * Defines the sidebar operation that checks out one or more selected SharePoint documents, along
 * with its context-menu entry. The sidebar builds it with a target location, the selected items
 * and a refresh flag. isEnabled and the static helpers decide whether check-out is offered, using
 * DocumentItem.canCheckOut. run hands every stored item to CheckOutAdapter through applyForAll,
 * which checks each file out in turn. refreshIsNeeded and onUIError then decide whether the view
 * reloads and how a failure is reported.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.operations
{
	[ActionInformation(new object[] { (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "complextName", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ComplexName, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "ComplexDocumentAction" }, "type", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Update" }, "item", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Document" }, "marketing", true })]
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.operations.OperationMenuAction$ContextMenuOperation" })]
	public class CheckOutOperation : global::com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation, global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.logging.Logger Log;

		// Location the operation was started for; refreshIsNeeded tests whether it is visible in
		// the sidebar's current location.
		internal com.daltedor.sharepoint.view.ViewItem targetLocation;

		// Read access to targetLocation for subclasses; only this class can set it.
		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal ViewItem _targetLocation { [HideFromJava] get { return targetLocation; } [HideFromJava] private set { targetLocation = value; } }

		// Items to check out, stored as given; run passes them to applyForAll and isEnabled tests
		// them.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private com.daltedor.sharepoint.view.ViewItem[] _documents;

		// Set by the caller; when false, refreshIsNeeded never asks for a reload.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _refresh;

		// The title is singular when documents is null or has at most one entry, otherwise plural:
		// three documents give CheckOutDocuments, one gives CheckOutDocument.
		public CheckOutOperation(SideBarViewPart sidebar, ViewItem targetLocation, ViewItem[] documents, bool refresh)
			: base((documents == null || documents.Length <= 1) ? SideBarMessages.CheckOutDocument : SideBarMessages.CheckOutDocuments, sidebar, 0)
		{
			this.targetLocation = targetLocation;
			_documents = documents;
			_refresh = refresh;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(87)]
		public virtual ContextMenuAction createAction()
		{
			// Builds the context-menu entry bound to this operation, so the menu action's enabled
			// state and start both call back into this instance.
			return new OperationMenuAction(this, "checkIn", SideBarMessages.MenuCheckOut, com.daltedor.common.FabricImages.__n9509e7a9989ffe9251db1e96);
		}

		// Returns a new array with only the items that are DocumentItems whose canCheckOut() is
		// true, in the order the collection step yields them; other item types are dropped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 162, 140, 17 })]
		public static ViewItem[] filterItems(global::com.daltedor.sharepoint.view.ViewItem[] items)
		{
			return (ViewItem[])JColl.collect(items, new CheckOutOperation.CanCheckOutFilter()).toArray(new ViewItem[0]);
		}

		[LineNumberTable(new byte[] { 159, 135, 135, 26 })]
		static CheckOutOperation()
		{
			// The logger is named after this class's full Java name.
			Log = java.util.logging.Logger.getLogger(ClassLiteral<CheckOutOperation>.Value.getName());
		}

		// Yields true only if at least one document can be checked out (canCheckOut(false)) and
		// every other document can at least have its properties edited. Items that are not
		// DocumentItems are ignored. The first document that allows neither ends the loop with
		// false. Empty input, or input with no documents, gives false.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 129, 162, 99, 111, 106, 99, 106, 107, 101, 106, 227, 57, 233, 73 })]
		public static bool needCheckOut(params global::com.daltedor.sharepoint.view.ViewItem[] items)
		{
			bool found = false;
			foreach (com.daltedor.sharepoint.view.ViewItem viewItem in items)
			{
				com.daltedor.sharepoint.view.DocumentItem documentItem = viewItem as com.daltedor.sharepoint.view.DocumentItem;
				if (documentItem == null)
				{
					continue;
				}
				// Example: a checkable document followed by one that cannot be checked out but is
				// editable gives true; if the second were not editable either, the call returns
				// false here.
				if (documentItem.canCheckOut(false))
				{
					found = true;
				}
				else if (!documentItem.canEditProperties())
				{
					return false;
				}
			}
			return found;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 130, 103, 159, 10 })]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			// The base run runs before the adapter is applied to any item.
			base.run();
			// Each item is checked out through CheckOutAdapter; a failure for one item is reported
			// with CheckOutFailedFor, and AskContinue.ExceptLast controls the continue prompt.
			applyForAll(_documents, new com.daltedor.sharepoint.sidebar.operations.CheckOutOperation.CheckOutAdapter(this, this, SideBarMessages.CheckOutTitle, "", SideBarMessages.CheckOutFailedFor, com.daltedor.common.patterns.AskContinueOnError.AskContinue.ExceptLast));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 98, 116 })]
		protected internal override void onUIError(global::System.Exception e)
		{
			// Failures are shown to the user through the sidebar under the FailedToCheckOut
			// message.
			_sidebar.informOnFailure(e, SideBarMessages.FailedToCheckOut);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(82)]
		protected internal override bool refreshIsNeeded()
		{
			// Both conditions are required: the refresh flag from construction and the target
			// location being visible where the sidebar now is.
			if (_refresh && isVisibleInCurrentLocation(targetLocation))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(92)]
		public virtual bool isEnabled()
		{
			// Requires a non-empty selection in which every item is a DocumentItem that can be
			// checked out, so one folder or locked document in the selection disables the
			// operation.
			if (com.daltedor.common.collections.JColl.hasElements(_documents) && com.daltedor.common.collections.JColl.areAll(_documents, new CheckOutOperation.CanCheckOutPredicate(this)))
			{
				return true;
			}
			return false;
		}

		// Interface member that forwards to the name inherited from the base operation.
		string OperationMenuAction.ContextMenuOperation.getName()
		{
			return getName();
		}

		// Interface member that forwards to the inherited start, so starting from the menu follows
		// the normal operation path.
		bool OperationMenuAction.ContextMenuOperation.start()
		{
			return start();
		}

		// Filter used by filterItems; it accepts only DocumentItems whose canCheckOut() is true.
		[SpecialName]
		[InnerClass(null, 0)]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
		[EnclosingMethod(null, "filterItems", "([Lcom.daltedor.sharepoint.view.ViewItem;)[Lcom.daltedor.sharepoint.view.ViewItem;")]
		internal sealed class CanCheckOutFilter : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 131, 162, 233, 18 })]
			internal CanCheckOutFilter()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(48)]
			public bool evaluate(com.daltedor.sharepoint.view.ViewItem item)
			{
				if (item is com.daltedor.sharepoint.view.DocumentItem && ((com.daltedor.sharepoint.view.DocumentItem)item).canCheckOut())
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Untyped entry point for the predicate interface; it casts to ViewItem, so any other
			/// object throws InvalidCastException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public bool evaluate(object obj)
			{
				return evaluate((ViewItem)obj);
			}
		}

		// Per-item step used by run; the base adapter supplies title, failure message and
		// continue-on-error behaviour.
		[SpecialName]
		[EnclosingMethod(null, "run", "()V")]
		internal class CheckOutAdapter : com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal com.daltedor.sharepoint.sidebar.operations.CheckOutOperation operation;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 70 })]
			internal CheckOutAdapter(com.daltedor.sharepoint.sidebar.operations.CheckOutOperation owner, SidebarItemsOperation itemsOperation, string title, string details, string failureMessage, AskContinueOnError.AskContinue askContinue)
				: base(itemsOperation, title, details, failureMessage, askContinue)
			{
				operation = owner;
			}

			/// <summary>
			/// Casts the item to DocumentItem and checks out its underlying document with
			/// checkOutFile(false).
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(72)]
			protected internal virtual void run(ViewItem item)
			{
				((com.daltedor.sharepoint.view.DocumentItem)item).getDocument().checkOutFile(false);
			}

			/// <summary>
			/// Untyped entry called by the base adapter; it casts to ViewItem and forwards to the
			/// typed run.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Protected | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			[Throws(new string[] { "java.lang.Throwable" })]
			protected internal sealed override void run(object obj)
			{
				run((com.daltedor.sharepoint.view.ViewItem)obj);
			}
		}

		// Condition used by isEnabled; it holds only for DocumentItems whose canCheckOut() is
		// true.
		[SpecialName]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
		[EnclosingMethod(null, "isEnabled", "()Z")]
		internal sealed class CanCheckOutPredicate : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal com.daltedor.sharepoint.sidebar.operations.CheckOutOperation operation;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 91 })]
			internal CanCheckOutPredicate(com.daltedor.sharepoint.sidebar.operations.CheckOutOperation owner)
			{
				operation = owner;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(93)]
			public bool evaluate(com.daltedor.sharepoint.view.ViewItem item)
			{
				return item is com.daltedor.sharepoint.view.DocumentItem && ((com.daltedor.sharepoint.view.DocumentItem)item).canCheckOut();
			}

			/// <summary>
			/// Untyped entry for the predicate interface; non-ViewItem arguments fail the cast.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public bool evaluate(object obj)
			{
				return evaluate((ViewItem)obj);
			}
		}
	}
}
