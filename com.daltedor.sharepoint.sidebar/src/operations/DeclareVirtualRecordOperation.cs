/*
 * Adds a sidebar context-menu command that marks the selected documents as virtual records by
 * setting a choice metadata field to "True" and submitting each document's metadata. The
 * constructor reads the field's name once from the first selected item's library. The command is
 * enabled only when that name is set, every selected item is a document, and each document's
 * properties can be edited. Running the command passes every selected item to a nested adapter,
 * which reads the field name back through a static accessor.
 */
using System;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.utils;
using com.daltedor.sharepoint.view;
using com.daltedor.contentlibrary.metadata;
namespace com.daltedor.sharepoint.sidebar.operations
{
	public class DeclareVirtualRecordOperation : SidebarItemsOperation.ContextMenu
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string virtualRecordFieldName;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			113,
			127,
			30
		})]
		public DeclareVirtualRecordOperation(SideBarViewPart sidebar, params ViewItem[] items) : base(Messages.DeclareVirtualRecordOperationName, sidebar, 0, items)
		{
			// The library is cast to IPropertiesBase to read its "library.sp.VirtualRMSFieldName"
			// entry, which may itself be null or empty.
			this.virtualRecordFieldName = ((!JColl.hasElements(this.selectedItems) || this.selectedItems[0].getLibrary() == null) ? null : ((IPropertiesBase)this.selectedItems[0].getLibrary()).getString("library.sp.VirtualRMSFieldName"));
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(31)]
		public override ContextMenuAction createAction()
		{
			OperationMenuAction.ClassInit();
			// The menu action wraps this operation, so choosing the entry reaches isEnabled and
			// run through the operation.
			return new OperationMenuAction(this, "checkIn", Messages.DeclareVirtualRecordName);
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic), global::IKVM.Attributes.LineNumberTable(21)]
		internal static string getVirtualRecordFieldName(DeclareVirtualRecordOperation dvro)
		{
			// Gives the nested adapter access to the private field name.
			return dvro.virtualRecordFieldName;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			123,
			99,
			115,
			110,
			3,
			169
		})]
		public override bool isEnabled()
		{
			// The itemsAreDocs check comes before the loop, which casts each item to DocumentItem.
			if (JTextUtil.IsNullOrEmpty(this.virtualRecordFieldName) || !ViewItem.itemsAreDocs(this.selectedItems))
			{
				return false;
			}
			ViewItem[] array = this.selectedItems;
			int i = 0;
			int num = array.Length;
			// Stops at the first item whose properties can't be edited. For example, with three
			// documents where the second is locked, the loop returns false at index 1 and the
			// third is never checked.
			while (i < num)
			{
				ViewItem viewItem = array[i];
				if (!((DocumentItem)viewItem).canEditProperties())
				{
					return false;
				}
				i++;
			}
			return true;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			116
		})]
		protected internal override void onUIError(global::System.Exception e)
		{
			// Failures are reported in the sidebar with the generic internal-error message.
			this._sidebar.showError(e, SideBarMessages.InternalError);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			103,
			255,
			5,
			71
		}), global::IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			// The base work runs before the per-item pass.
			base.run();
			// The adapter receives the run title, the continue prompt, and the error text for this
			// command.
			base.applyForAll(this.selectedItems, new DeclareVirtualRecordOperation.DeclareVirtualRecordAdapter(this, this, Messages.DeclareVirtualRecordRunTitle, SideBarMessages.DoYouWantToContinue, Messages.DeclareVirtualRecordRunError));
		}
		[global::IKVM.Attributes.HideFromJava]
		static DeclareVirtualRecordOperation()
		{
			// Makes sure the base class is initialized before this class is used.
			SidebarItemsOperation.ContextMenu.ClassInit();
		}
		[global::IKVM.Attributes.EnclosingMethod(null, "run", "()V"), global::System.Runtime.CompilerServices.SpecialName]
		internal class DeclareVirtualRecordAdapter : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal DeclareVirtualRecordOperation outer;
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				115
			})]
			internal DeclareVirtualRecordAdapter(DeclareVirtualRecordOperation dvro, SidebarItemsOperation sio, string a, string b, string c) : base(sio, a, b, c)
			{
				this.outer = dvro;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				129,
				130,
				109,
				126,
				117,
				109
			}), global::IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
			protected internal virtual void run(ViewItem item)
			{
				global::com.daltedor.contentlibrary.Document document = ((DocumentItem)item).getDocument();
				// The cast assumes the field holds a ChoiceValue. Any other value type throws
				// InvalidCastException out of run.
				ChoiceValue choiceValue = (ChoiceValue)((global::com.daltedor.contentlibrary.ContentNode)document).getMetadata().getFieldValue(DeclareVirtualRecordOperation.getVirtualRecordFieldName(this.outer), true);
				// Replaces the field's selection with the single choice "True", then submits the
				// document's metadata.
				choiceValue.setValue((object[])new string[]
				{
					"True"
				});
				((global::com.daltedor.contentlibrary.ContentNode)document).getMetadata().submit();
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic), global::IKVM.Attributes.LineNumberTable(1), global::IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
			protected internal override void run(object obj)
			{
				// Untyped entry point that casts to ViewItem and forwards to the typed run.
				this.run((ViewItem)obj);
			}
		}
	}
}
