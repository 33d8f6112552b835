/*
 * Tracks documents from a multi-item upload whose metadata still blocks check-in, and warns before
 * operations leave them unresolved. The constructor matches the uploaded content nodes to view
 * items in the model's navigation content and keeps those invalid for check-in. It registers as a
 * model listener and metadata handler only when some remain. Before and after each operation the
 * list is pruned to still-invalid items; unless noWarn excuses the operation, a dialog decides
 * whether processResult closes the handler or reactivates the sidebar and selects the pending
 * files. Navigation changes rebuild the list from the new view items, and close runs once the list
 * empties or the site changes.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.sidebar.taxonomy;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;

namespace com.daltedor.sharepoint.sidebar.model
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.taxonomy.IOperationHandler", "com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener" })]
	public class MultipleUploadHandler : TaxonomyDialogUtil.BaseTaxonomyHandler, IOperationHandler, SidebarModelChangedListener
	{
		[SpecialName]
		[EnclosingMethod(null, "processResult", "(Z)V")]
		internal class SelectItemsTask : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal MultipleUploadHandler _handler;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private string[] _names;
			
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 239, 160, 123
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal SelectItemsTask(MultipleUploadHandler handler, string[] names)
			{
				_handler = handler;
				_names = names;
			}
			
			[LineNumberTable(125)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				// Reaches the sidebar through the outer handler and selects every captured name in
				// the explorer.
				MultipleUploadHandler.accessSideBar(_handler).getSharepointExplorer().select(_names);
			}
		}
		
		// Bit mask for noWarn: an operation type sharing none of these bits never triggers a
		// warning.
		private const int handledOperationType = 540;
		
		private SidebarModel _model;
		
		private ViewItem _currentPlace;
		
		[Signature("Ljava/util/ArrayList<Lcom/daltedor/sharepoint/view/DocumentItem;>;")]
		private ArrayList _uploadItems;
		
		[LineNumberTable(new byte[] { 159, 133, 66, 106, 105, 104, 179, 106, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MultipleUploadHandler(UIOperationContext uiCtx, ContentNode[] items, ViewItem destination, SidebarModel model) : base(uiCtx)
		{
			_model = model;
			_currentPlace = destination;
			_uploadItems = new ArrayList(items.Length);
			// The metadata handler is attached only when filterItems found blocking documents;
			// otherwise the handler never attaches to the model.
			if (filterItems(items))
			{
				_model.addMetadataHandler(this);
			}
		}
		
		[LineNumberTable(1)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static SideBarViewPart accessSideBar(MultipleUploadHandler multipleUploadHandler)
		{
			return multipleUploadHandler.getSideBar();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 108, 66, 109, 101, 112, 100, 99, 106,
			118, 243, 58, 237, 72, 105, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool filterItems(ContentNode[] items)
		{
			NavigationContent navigationContent = _model.getNavigationContent();
			for (int i = 0; i < items.Length; i++)
			{
				// Content nodes with no matching view item in the current navigation content are
				// skipped.
				ViewItem viewItemById = navigationContent.getViewItemById(items[i].getId());
				if (viewItemById != null)
				{
					// Copying the unsubmitted values first lets the check-in test below see the
					// uploaded metadata.
					viewItemById.uploadUnsubmittedValuesFrom(items[i]);
					if (viewItemById is DocumentItem && invalidForCheckin((DocumentItem)viewItemById))
					{
						_uploadItems.add((DocumentItem)viewItemById);
					}
				}
			}
			// Registers for model changes only while documents remain, so a fully valid upload
			// leaves no listener behind.
			if (!isCompleted())
			{
				_model.addListener(this);
			}
			int result;
			if (isCompleted())
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			// True when at least one document blocks check-in; three nodes with one invalid
			// document give a list of size one and true.
			return result != 0;
		}
		
		[LineNumberTable(199)]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private DocumentItem[] getUploadItemsArray()
		{
			// Returns a copy taken under the lock, so callers can iterate while the list is later
			// swapped.
			return (DocumentItem[])_uploadItems.toArray(new DocumentItem[0]);
		}
		
		[LineNumberTable(new byte[] { 159, 94, 130, 104 })]
		[Signature("(Ljava/util/ArrayList<Lcom/daltedor/sharepoint/view/DocumentItem;>;)V")]
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void setUploadItems(ArrayList list)
		{
			_uploadItems = list;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 127, 66, 103, 116, 106, 10, 169, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void removeValidForCheckinItems()
		{
			ArrayList arrayList = new ArrayList();
			DocumentItem[] array;
			int num = (array = getUploadItemsArray()).Length;
			for (int i = 0; i < num; i++)
			{
				DocumentItem documentItem = array[i];
				// Uses the item's own invalidForCheckin rather than the metadata-based static
				// check; with three pending and one now valid, the new list holds two.
				if (documentItem.invalidForCheckin())
				{
					arrayList.add(documentItem);
				}
			}
			setUploadItems(arrayList);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 118, 162, 115, 114, 106, 12
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool noWarn(int operationType, object opInfo)
		{
			ViewItem viewItem = opInfo as ViewItem;
			// An operation whose info is the upload destination itself never warns.
			if (viewItem != null && _currentPlace.equals(viewItem))
			{
				return true;
			}
			// For example, type 2048 alone shares no bits with 540 and passes, while a type with
			// bit 4 set warns only while documents remain.
			return (operationType & 540) == 0 || isCompleted();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 129, 98, 108, 109, 111
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		private void close()
		{
			// Clearing makes isCompleted true, so later noWarn calls pass; then both model
			// registrations are undone.
			_uploadItems.clear();
			_model.removeListener(this);
			_model.removeMetadataHandler(this);
		}
		
		[LineNumberTable(93)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool leaveRequiredBeforeOperation(IDialogHandler dialogHandler)
		{
			// The returned boolean is the leave decision passed to processResult.
			return showContinueCheckedOutDialog(TaxonomyDialogUtil.MessageKey.ContinueWithCheckedOutDocuments, JUIUtil.YesNoStrings, 1, dialogHandler);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 113, 97, 67, 100, 140, 108, 114, 101,
			58, 147, 175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processResult(bool result)
		{
			if (result)
			{
				// Leaving was accepted, so tracking stops.
				close();
			}
			else
			{
				// Staying: bring the sidebar forward and select the pending documents by name.
				getSideBar().activate();
				string[] array = new string[_uploadItems.size()];
				for (int i = 0; i < _uploadItems.size(); i++)
				{
					array[i] = ((DocumentItem)_uploadItems.get(i)).getName();
				}
				// The names are collected before the task is created, so the task itself never
				// reads _uploadItems.
				JUIUtil.syncExec(new SelectItemsTask(this, array));
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		[LineNumberTable(157)]
		private bool isCompleted()
		{
			return _uploadItems.size() == 0;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool leaveRequiredAfterOperation(IDialogHandler dialogHandler)
		{
			// The dialog's answer is ignored; returning true makes processResult close the handler
			// after any warned operation end.
			showContinueCheckedOutDialog(TaxonomyDialogUtil.MessageKey.DocumentsNeedCheckIn, JUIUtil.YesNoStrings, 0, dialogHandler);
			return true;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 103, 107, 106, 103, 131, 105,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onOperationStart(int operationType, object operationInfo, IDialogHandler dialogHandler)
		{
			// Pruning first keeps documents fixed since the last check from causing a warning.
			removeValidForCheckinItems();
			if (noWarn(operationType, operationInfo))
			{
				// An operation carrying bit 2048 closes the handler even though no warning was
				// shown.
				if ((operationType & 2048) != 0)
				{
					close();
				}
				return true;
			}
			bool leave = leaveRequiredBeforeOperation(dialogHandler);
			processResult(leave);
			return leave;
		}
		
		[LineNumberTable(152)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool invalidForCheckin(DocumentItem item)
		{
			// Missing metadata counts as valid, so such documents never enter the list.
			return ViewItem.getMetadata(item) != null && ViewItem.getMetadata(item).invalidForCheckin();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 116, 162, 103, 107, 99, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onOperationEnd(int operationType, object operationInfo, IDialogHandler dialogHandler)
		{
			// Same pruning as at operation start, so only still-invalid documents can cause the
			// warning.
			removeValidForCheckinItems();
			if (noWarn(operationType, operationInfo))
			{
				return true;
			}
			bool leave = leaveRequiredAfterOperation(dialogHandler);
			processResult(leave);
			return leave;
		}
		
		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ViewItem[] getTaxonomyItems()
		{
			// The base taxonomy handler works on a snapshot of the pending documents.
			return getUploadItemsArray();
		}
		
		[LineNumberTable(48)]
		public virtual string getKey()
		{
			return "MultipleUploadHandler";
		}
		
		[LineNumberTable(131)]
		public virtual int getPriority()
		{
			return 2;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 102, 130, 110, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private string getFirstFileName()
		{
			// Returns null when nothing is pending.
			if (_uploadItems.size() == 0)
			{
				return null;
			}
			return ((DocumentItem)_uploadItems.get(0)).getName();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 100, 98, 104, 104, 103, 122, 106, 134,
			106, 116, 108, 106, 106, 234, 60, 237, 59,
			236, 79, 104, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason action)
		{
			// Only documents of the new context that equal a pending one are kept; pending
			// documents absent from the new context drop out, which can complete the handler.
			ViewItemsList viewItems = newCtx.getViewItems();
			DocumentItem[] uploadItemsArray = getUploadItemsArray();
			ArrayList arrayList = new ArrayList();
			Iterator iterator = ((Iterable)viewItems).iterator();
			while (iterator.hasNext())
			{
				ViewItem viewItem = (ViewItem)iterator.next();
				if (!(viewItem is DocumentItem))
				{
					continue;
				}
				DocumentItem documentItem = (DocumentItem)viewItem;
				DocumentItem[] array;
				int num = (array = uploadItemsArray).Length;
				for (int j = 0; j < num; j++)
				{
					DocumentItem documentItem2 = array[j];
					if (documentItem.equals(documentItem2))
					{
						// Carries the unsubmitted values onto the new instance before testing it
						// for check-in.
						documentItem.uploadUnsubmittedValuesFrom(documentItem2);
						if (invalidForCheckin(documentItem))
						{
							arrayList.add(documentItem);
						}
					}
				}
			}
			// The rebuilt list replaces the old one even when empty, which then triggers close.
			setUploadItems(arrayList);
			if (isCompleted())
			{
				close();
			}
		}
		
		[LineNumberTable(209)]
		public virtual void visibleColumnsConfigurationChanged()
		{
		}
		
		[LineNumberTable(new byte[] { 159, 91, 66, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
		{
			// Any site switch stops tracking without a warning.
			close();
		}
	}
}
