/*
 * Deletes a personal server-side library view from the sidebar after the user confirms it.
 * createAction wraps this object in an OperationMenuAction to build the context-menu item, and
 * isEnabled decides whether that item can act. The overrides split the work. onUIStart asks for
 * confirmation, run deletes the view through the factory, and onGetNextOperation chains navigation
 * only after success. onUISuccess and onUIError report the outcome. Every step reads the same
 * view, factory and modified flag, which are set once in the constructor.
 */
using System;

#pragma warning disable 1591

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	/// <summary>
	/// Tags the class as a Delete action on the View item type, named DeleteItems, with marketing
	/// set to true.
	/// </summary>
	[global::com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
		(byte)64,
		"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
		"type",
		new object[] {
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"Delete"
		},
		"item",
		new object[] {
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"View"
		},
		"name",
		new object[] {
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"DeleteItems"
		},
		"marketing",
		true
	})]
	[global::IKVM.Attributes.Implements(new string[] {
		"com.daltedor.sharepoint.sidebar.operations.OperationMenuAction$ContextMenuOperation"
	})]
	public class DeleteViewOperation : global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation, global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation
	{
		// Named after this class's full name and created in the static constructor; only onUIError
		// writes to it.
		private static new global::java.util.logging.Logger Log;
		// View to delete. isEnabled returns false when it is null, while onUIStart, onUISuccess
		// and onUIError call getDisplayName on it directly.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.daltedor.contentlibrary.LibraryView _view;
		// Supplies the library whose SupportsViewCreation flag isEnabled checks, and performs the
		// deletion in run.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.daltedor.contentlibrary.LibraryViewFactory _fact;
		// When true, isEnabled returns false, so a view with pending changes cannot be deleted
		// from this item.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private bool _isViewModified;

		[System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerID;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit() {}


		// Passes the DeleteViewCurrent message, the sidebar and a fixed value to the base, and
		// keeps the other arguments unchanged for the later steps.
		public DeleteViewOperation(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.contentlibrary.LibraryViewFactory fact, global::com.daltedor.contentlibrary.LibraryView view, bool isViewModified)
			: base(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCurrent, sidebar, 32)
		{
			_fact = fact;
			_view = view;
			_isViewModified = isViewModified;
		}

		// Runs SidebarOperation's static setup before building the logger, which takes the caller
		// ID from GetCallerID.
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 135, 26 })]
		static DeleteViewOperation()
		{
			global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation.ClassInit();
			global::com.daltedor.sharepoint.sidebar.@internal.actions.DeleteViewOperation.Log = global::java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.@internal.actions.DeleteViewOperation>.Value.getName(), GetCallerID());
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 130, 104, 105, 105, 115, 115, 251, 59 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isEnabled()
		{
			// The && chain short-circuits, so a null _view stops the check before isFalse or
			// isTrue touch it. Example: enterprise content shown, view unmodified, IsVirtualView
			// false, IsPersonalView true and SupportsViewCreation true gives true. A shared view
			// fails the IsPersonalView test and gives false.
			if (global::com.daltedor.common.JUIUtil.showEnterpriseContent() && !this._isViewModified && this._view != null && global::com.daltedor.common.JTextUtil.isFalse(this._view, "library.view.IsVirtualView") && this._view.isTrue("library.view.IsPersonalView") && this._fact.getLibrary().isTrue("library.SupportsViewCreation"))
				return true;
			else
				return false;
		}

		[global::IKVM.Attributes.LineNumberTable(64)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override bool onUIStart()
		{
			// The question box opens only if base.onUIStart() succeeds. Only Yes
			// confirms. Any other value makes this return false.
			if (base.onUIStart() && global::org.eclipse.swt.SWT.YES == global::com.daltedor.common.JUIUtil.openQuestionMessageBox(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCaption, global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewAreYouSure, new object[] {
				this._view.getDisplayName()
			}), this.getDialogsShell()))
				return true;
			else
				return false;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 98, 103, 116 })]
		[global::IKVM.Attributes.Throws(new string[] {
			"java.lang.Throwable"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// Lets the base class do its part before the server call.
			base.run();
			// Any exception from the server deletion leaves the method; the Throws attribute
			// declares Throwable for it.
			this._fact.deleteServerView(this._view);
			return;
		}

		[global::IKVM.Attributes.LineNumberTable(75)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.daltedor.common.OperationBase onGetNextOperation()
		{
			// Returning null means a failed deletion starts no follow-up operation.
			if (!this.isSuccess())
				return null;
			// Initializes NavigateToView's static state before the constructor is called.
			com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToView.ClassInit();
			return new global::com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToView(this._sidebar, true);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 66, 124, 47, 135 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction createAction()
		{
			// Without enterprise content the label becomes the two messages joined by one space
			// through "{0} {1}". For example "A" and "B" give "A B". This is also the case in
			// which isEnabled returns false.
			string a = (!global::com.daltedor.common.JUIUtil.showEnterpriseContent() ? global::com.daltedor.common.JTextUtil.format("{0} {1}", new object[] {
				global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCurrent,
				global::com.daltedor.sharepoint.sidebar.SideBarMessages.EnterpriseFeature
			}) : global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCurrent);
			com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ClassInit();
			// Hands this object to the menu action as the operation to run, with the "top"
			// position string and the 16x16 delete image.
			return (global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction)new global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction((global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation)this, "top", a, global::com.daltedor.common.FabricImages.Delete16x16);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 162, 108, 63, 1, 136 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void onUISuccess()
		{
			// Reports the deleted view by its display name, formatted into DeleteViewSuccess.
			this._sidebar.showBalloonTip(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCaption, global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewSuccess, new object[] {
				this._view.getDisplayName()
			}), 2);
			return;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 98, 118, 108, 63, 1, 136 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void onUIError(global::System.Exception th)
		{
			// Logs the exception at SEVERE before the balloon, so the failure details are kept
			// even though the user only sees the view name.
			global::com.daltedor.sharepoint.sidebar.@internal.actions.DeleteViewOperation.Log.log(global::java.util.logging.Level.SEVERE, "Delete view action failed", (global::System.Exception)th);
			this._sidebar.showBalloonTip(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCaption, global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewFailed, new object[] {
				this._view.getDisplayName()
			}), 1);
			return;
		}

		// Creates the caller ID on the first call and returns that same instance afterwards.
		internal static global::ikvm.@internal.CallerID GetCallerID()
		{
			if (callerID == null)
				callerID = new DeleteViewOperation.DeleteViewCallerID();
			return callerID;
		}

		// Routes the interface's getName to the class's own getName.
		string global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation.getName()
		{
			return this.getName();
		}

		// Routes the interface's start to the class's own start, which is how the menu action
		// launches this operation.
		bool global::com.daltedor.sharepoint.sidebar.operations.OperationMenuAction.ContextMenuOperation.start()
		{
			return this.start();
		}

		// Has no members; an instance of this type is the caller ID that GetCallerID hands out.
		private sealed class DeleteViewCallerID : global::ikvm.@internal.CallerID
		{
			internal DeleteViewCallerID()
			{
			}
		}
	}
}

#pragma warning restore 1591
