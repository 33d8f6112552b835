/*
 * Base for sidebar operations that run one action over a set of view items and then tidy up. A
 * subclass builds an AskContinueOnError handler, often one of the nested adapters, and passes it
 * to applyForAll. applyForAll keeps that handler, drives the progress monitor and feeds it each
 * item. The getLastHandled* methods and getLastHandlerStatus then read how many items succeeded.
 * When the operation ends, onFinally clears cached items only on success, and onGetNextOperation
 * may chain a RefreshOperation.
 */
#pragma warning disable 1591
namespace com.daltedor.sharepoint.sidebar.operations
{
	using AskContinue = com.daltedor.common.patterns.AskContinueOnError.AskContinue;
	using JFileUtil = com.daltedor.common.JFileUtil;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using OperationBase = com.daltedor.common.OperationBase;
	using AskContinueOnError = com.daltedor.common.patterns.AskContinueOnError;
	using ApplyForAll = com.daltedor.common.patterns.ApplyForAll;
	using IPropertiesBase = com.daltedor.utils.IPropertiesBase;
	using NavigationContent = com.daltedor.sharepoint.sidebar.model.NavigationContent;
	using ResourceProvider = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider;
	using ContextMenuAction = com.daltedor.sharepoint.sidebar.actions.ContextMenuAction;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using Shell = org.eclipse.swt.widgets.Shell;
	using Arrays = java.util.Arrays;
	using Iterator = java.util.Iterator;
	using global::System;

	public abstract partial class SidebarItemsOperation : SidebarOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		/// <summary>
		/// Set by each applyForAll call; while it is still null, getLastHandledItemsCount returns 0
		/// and getLastHandledItems returns null.
		/// </summary>
		protected internal AskContinueOnError _lastItemHandler;

		public SidebarItemsOperation(string name, SideBarViewPart sidebar, int opType)
			: this(name, sidebar, opType, true)
		{
		}

		public SidebarItemsOperation(string name, SideBarViewPart sidebar, int opType, bool disableUI)
			: base(name, sidebar, opType, disableUI)
		{
		}

		protected internal virtual int getLastHandledItemsCount()
		{
			return _lastItemHandler == null ? 0 : _lastItemHandler.getHandledItemsCount();
		}

		/// <summary>
		/// Returns null unless a subclass overrides it; the result goes straight to the content
		/// cache in invalidateItems.
		/// </summary>
		protected internal virtual ViewItem[] getInvalidatedItems()
		{
			return null;
		}

		protected internal virtual ViewItem getInvalidatedCachedItem()
		{
			return null;
		}

		protected internal virtual void invalidateItems()
		{
			// Called only from onFinally, and only after a successful run, so a failed run leaves
			// the cache untouched.
			NavigationContent.getContentCache().invalidateItems(getInvalidatedItems(), (string)null, true);
			NavigationContent.getContentCache().invalidateCachedItem(getInvalidatedCachedItem());
		}

		protected internal virtual bool refreshIsNeeded()
		{
			// A refresh is needed only when a sidebar exists and its navigation content has the
			// "LocationHasRefresh" property set to true.
			return _sidebar != null && JTextUtil.isTrue((IPropertiesBase)_sidebar.getNavigationContent(), "LocationHasRefresh");
		}

		protected internal virtual RefreshLevel getRefreshLevel()
		{
			return RefreshLevel.ItemsRefresh;
		}

		protected internal virtual bool applyForAll(Iterator items, AskContinueOnError handler, int itemsCount)
		{
			_lastItemHandler = handler;
			// Below three items the task gets -1, the unknown-work value of the progress monitor.
			// For example, 5 items give a total of 5, and each AskContinueOnErrorAdapter.run call
			// adds worked(1); 2 items give -1.
			getMonitor().beginTask("", (itemsCount >= 3) ? itemsCount : -1);
			bool result = ApplyForAll.exec(items, (ApplyForAll.ItemHandler)handler);
			// Copies item-level failures onto the operation, which feeds isSuccess in onFinally
			// and onGetNextOperation.
			if (handler.hasErrorOccurred())
			{
				setErrorOccurred();
			}
			getMonitor().done();
			return result;
		}

		protected internal ViewItem[] getLastHandledItems()
		{
			return _lastItemHandler == null ? null : (ViewItem[])_lastItemHandler.getHandledItems(new ViewItem[0]);
		}

		protected internal virtual SidebarItemsOperation.ItemsRunStatus getLastHandlerStatus(int itemsCount)
		{
			// Reads the count from the handler kept by the last applyForAll, so it must be called
			// after that run.
			int num = getLastHandledItemsCount();
			if (itemsCount == 1)
			{
				// A single-item run succeeds only when exactly one item was handled.
				return (num != 1 ? SidebarItemsOperation.ItemsRunStatus.SingleItemError : SidebarItemsOperation.ItemsRunStatus.SingleItemSuccess);
			}
			// For 4 items: 4 handled gives AllItems, 2 gives SomeItems and 0 gives NoItems. An
			// itemsCount of 0 with 0 handled also gives AllItems.
			return (num != itemsCount ? ((num > 0) ? SidebarItemsOperation.ItemsRunStatus.SomeItems : SidebarItemsOperation.ItemsRunStatus.NoItems) : SidebarItemsOperation.ItemsRunStatus.AllItems);
		}

		protected internal virtual void informOnFailure(Exception e, string txt)
		{
			_sidebar.informOnFailure(e, txt, true);
		}

		protected internal override void onFinally()
		{
			// Cache invalidation runs before the base cleanup, and only on success.
			if (isSuccess())
			{
				invalidateItems();
			}
			base.onFinally();
		}

		protected internal virtual bool isVisibleInCurrentLocation(ViewItem targetLocation)
		{
			ViewItem currentLocation = _sidebar.getCurrentLocation();
			// With no current location or no target, nothing counts as visible.
			if (currentLocation == null || targetLocation == null)
			{
				return false;
			}
			bool isRecursiveView = JTextUtil.isTrue((IPropertiesBase)_sidebar.getNavigationContent().getCurrentLibraryView(), "library.view.IsRecursiveView");
			// The target is visible when its access URL equals the current one, ignoring case.
			// Otherwise the view must be recursive and the target's full URL must start with the
			// current full URL, as with a target in a subfolder of the current location.
			if (!java.lang.String.instancehelper_equalsIgnoreCase(currentLocation.getAccessUrl(), targetLocation.getAccessUrl()))
			{
				if (!isRecursiveView || !JFileUtil.urlStartsWith(targetLocation.getFullUrl(), currentLocation.getFullUrl()))
				{
					return false;
				}
			}
			return true;
		}

		protected internal override OperationBase onGetNextOperation()
		{
			// Fires after a failure even when the location needs no refresh. A failure forces
			// ItemsFullRefresh; a success uses getRefreshLevel, which is ItemsRefresh unless
			// overridden. Returns null when neither case applies.
			if (refreshIsNeeded() || !isSuccess())
			{
				return new RefreshOperation(_sidebar, isSuccess() ? getRefreshLevel() : RefreshLevel.ItemsFullRefresh);
			}
			return null;
		}

		protected internal virtual bool applyForAll(ViewItem[] items, AskContinueOnError handler)
		{
			// The array length becomes the progress count, so items must not be null.
			return applyForAll(Arrays.asList((object[])items).iterator(), handler, items.Length);
		}

		protected internal virtual string getMoreDetails(Exception t, string errorMsg, params ViewItem[] items)
		{
			// A null item is shown as the exception's message instead of a name. items must hold
			// at least one element, because items[0] picks the ResourceProvider.
			object[] array = new object[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				array[i] = ((items[i] == null) ? java.lang.Throwable.instancehelper_getMessage(t) : items[i].getName());
			}
			return ResourceProvider.instance(items[0]).getErrorMessage(t, errorMsg, array);
		}

		protected internal virtual string getMoreDetails(string exMsg, string errorMsg, params ViewItem[] items)
		{
			object[] array = new object[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				// Null items become empty strings before errorMsg is formatted with the names and
				// joined with exMsg.
				array[i] = ((items[i] == null) ? "" : items[i].getName());
			}
			return JTextUtil.getMoreDetails(exMsg, JTextUtil.format(errorMsg, array));
		}

		/// <summary>
		/// Links an AskContinueOnError handler to its owning operation for cancel checks, progress
		/// and the dialog parent shell.
		/// </summary>
		public abstract class AskContinueOnErrorAdapter : AskContinueOnError
		{
			internal SidebarItemsOperation _SOFactory;

			public virtual void run(ViewItem item, bool isLastItem)
			{
				// Checks for cancellation before each item and ticks progress only after the
				// item's base run returns.
				_SOFactory.testCanceled();
				base.run((object)item, isLastItem);
				((OperationBase)_SOFactory).getMonitor().worked(1);
			}

			public AskContinueOnErrorAdapter(SidebarItemsOperation sio, string caption, string continueQuestion)
				: base(caption, continueQuestion)
			{
				_SOFactory = sio;
			}

			public AskContinueOnErrorAdapter(SidebarItemsOperation sio, string caption, string continueQuestion, AskContinue askContinue)
				: base(caption, continueQuestion, askContinue)
			{
				_SOFactory = sio;
			}

			protected internal override Shell getDialogsShell()
			{
				return _SOFactory.getDialogsShell();
			}

			/// <summary>
			/// The object entry point casts to ViewItem, so any other item type throws
			/// InvalidCastException.
			/// </summary>
			public override void run(object item, bool isLastItem)
			{
				run((ViewItem)item, isLastItem);
			}
		}

		public abstract partial class ContextMenu : SidebarItemsOperation, OperationMenuAction.ContextMenuOperation
		{
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
			internal static void ClassInit()
			{
			}

			/// <summary>
			/// Items fixed at construction, which subclasses read through _items.
			/// </summary>
			internal ViewItem[] selectedItems;

			public abstract ContextMenuAction createAction();

			public abstract bool isEnabled();

			public ContextMenu(string name, SideBarViewPart sidebar, int opType, params ViewItem[] items)
				: this(name, sidebar, opType, true, items)
			{
			}

			public ContextMenu(string name, SideBarViewPart sidebar, int opType, bool disableUI, params ViewItem[] items)
				: base(name, sidebar, opType, disableUI)
			{
				selectedItems = items;
			}

			protected internal override bool onStart()
			{
				// isEnabled is checked first, so base.onStart never runs for a disabled action.
				return isEnabled() && base.onStart();
			}

			string OperationMenuAction.ContextMenuOperation.getName()
			{
				return getName();
			}

			bool OperationMenuAction.ContextMenuOperation.start()
			{
				return start();
			}

			protected internal ViewItem[] _items
			{
				get { return selectedItems; }
				private set { selectedItems = value; }
			}
		}

		/// <summary>
		/// Enum-style type with five constants, ordinals 0 to 4 in declaration order;
		/// getLastHandlerStatus picks one.
		/// </summary>
		[Serializable]
		public sealed class ItemsRunStatus : java.lang.Enum
		{
			internal static SidebarItemsOperation.ItemsRunStatus singleItemSuccess;

			internal static SidebarItemsOperation.ItemsRunStatus singleItemError;

			internal static SidebarItemsOperation.ItemsRunStatus noItems;

			internal static SidebarItemsOperation.ItemsRunStatus someItems;

			internal static SidebarItemsOperation.ItemsRunStatus allItems;

			private static SidebarItemsOperation.ItemsRunStatus[] allValues;

			public static SidebarItemsOperation.ItemsRunStatus[] values()
			{
				// Hands back a copy so callers cannot change the shared constant array.
				SidebarItemsOperation.ItemsRunStatus[] copy = new SidebarItemsOperation.ItemsRunStatus[allValues.Length];
				Array.Copy(allValues, 0, copy, 0, allValues.Length);
				return copy;
			}

			private ItemsRunStatus(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			static ItemsRunStatus()
			{
				singleItemSuccess = new SidebarItemsOperation.ItemsRunStatus("SingleItemSuccess", 0);
				singleItemError = new SidebarItemsOperation.ItemsRunStatus("SingleItemError", 1);
				noItems = new SidebarItemsOperation.ItemsRunStatus("NoItems", 2);
				someItems = new SidebarItemsOperation.ItemsRunStatus("SomeItems", 3);
				allItems = new SidebarItemsOperation.ItemsRunStatus("AllItems", 4);
				allValues = new SidebarItemsOperation.ItemsRunStatus[]
				{
					singleItemSuccess,
					singleItemError,
					noItems,
					someItems,
					allItems
				};
			}

			public static SidebarItemsOperation.ItemsRunStatus valueOf(string str)
			{
				// Looks up a constant by its exact name, such as "SomeItems"; under Java Enum
				// rules an unknown name throws IllegalArgumentException.
				return (SidebarItemsOperation.ItemsRunStatus)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SidebarItemsOperation.ItemsRunStatus>.Value, str);
			}

			public static SidebarItemsOperation.ItemsRunStatus SingleItemSuccess
			{
				get { return singleItemSuccess; }
			}

			public static SidebarItemsOperation.ItemsRunStatus SingleItemError
			{
				get { return singleItemError; }
			}

			public static SidebarItemsOperation.ItemsRunStatus NoItems
			{
				get { return noItems; }
			}

			public static SidebarItemsOperation.ItemsRunStatus SomeItems
			{
				get { return someItems; }
			}

			public static SidebarItemsOperation.ItemsRunStatus AllItems
			{
				get { return allItems; }
			}
		}

		/// <summary>
		/// Adapter that formats each item's error message through the owning operation's
		/// getMoreDetails.
		/// </summary>
		public abstract class OnErrorMoreDetailsAdapter : SidebarItemsOperation.AskContinueOnErrorAdapter
		{
			internal string errorFormat;

			internal SidebarItemsOperation _detailsOperation;

			public OnErrorMoreDetailsAdapter(SidebarItemsOperation sio, string caption, string question, string itemErrorFormat, AskContinue askContinue)
				: base(sio, caption, question, askContinue)
			{
				_detailsOperation = sio;
				errorFormat = itemErrorFormat;
			}

			protected internal virtual string getErrorMessage(ViewItem item, Exception t)
			{
				// Wraps the single item in a one-element array; a null item makes the message use
				// the exception's text.
				return _detailsOperation.getMoreDetails(t, errorFormat, new ViewItem[]
				{
					item
				});
			}

			/// <summary>
			/// Uses AskContinue.ExceptLast when the caller gives no AskContinue value.
			/// </summary>
			public OnErrorMoreDetailsAdapter(SidebarItemsOperation sio, string caption, string question, string itemErrorFormat)
				: this(sio, caption, question, itemErrorFormat, AskContinue.ExceptLast)
			{
			}

			protected internal override string getErrorMessage(object item, Exception t)
			{
				return getErrorMessage((ViewItem)item, t);
			}

			protected internal string itemErrorFormat
			{
				get { return errorFormat; }
				private set { errorFormat = value; }
			}
		}
	}
}
#pragma warning restore 1591
