/*
 * Defines two sidebar operations over SharePoint view items. SharingOperationBase keeps the items
 * it was given and takes a resource provider and file share manager from the first item and its
 * site. It uses them for sharing-failure messages, for choosing which items to invalidate, for
 * deciding whether to refresh, and for count-aware balloon tips. ShowRelatedItemsOperation reads
 * the related-items settings when constructed and stores the related field name and the item's
 * relation value. Its run method uses them to build a combined library view in _view, which
 * onGetNextOperation then hands to a NavigateToView operation.
 */
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.social;
using ikvm.@internal;
using java.util.logging;
using org.eclipse.swt;

using Exception = System.Exception;
using Integer = java.lang.Integer;


namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Abstract base for sharing operations on one or more items that all come from the same site.
	/// </summary>
	public abstract class SharingOperationBase : SidebarItemsOperation, IResourceProvider.ISharingProviderGetter
	{
		protected internal static Logger Log { get; private set; }
		protected internal IFileShareManager _fileShareManager { get; private set; }
		protected internal IResourceProvider _resourceProvider;
		protected internal com.daltedor.sharepoint.view.ViewItem[] _items { get; private set; }
		protected internal bool _synUI { get; private set; }
		static SharingOperationBase()
		{
			Log = Logger.getLogger(ClassLiteral<SharingOperationBase>.Value.getName());
		}

		/// <summary>
		/// The items share one site, whose file share manager and resource provider serve them all.
		/// With syncUI the view is refreshed after the operation.
		/// </summary>
		protected internal SharingOperationBase(string name, SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem[] items, bool syncUI)
			: base(name, sidebar, 0)
		{
			_items = items;
			_synUI = syncUI;
			// The provider and manager come from items[0], so items must hold at least one
			// element: an empty array throws IndexOutOfRangeException here.
			_resourceProvider = ResourceProvider.instance(items[0]);
			_fileShareManager = SiteHelper.getFileShareManager(items[0].getSite());
		}

		protected internal override void onUIError(Exception e)
		{
			// Builds the shown text from the exception, using the localized sharing-failed string
			// and an empty argument array, then reports it through the sidebar under this
			// operation's name.
			string displayedMessage = _resourceProvider.getErrorMessage(e, _resourceProvider.getString(ResourceProvider.ERROR_SHARING_FAILED), new object[0]);
			_sidebar.informOnFailure(e, getName(), displayedMessage, false);
		}
		protected internal override com.daltedor.sharepoint.view.ViewItem[] getInvalidatedItems()
		{
			com.daltedor.sharepoint.view.ViewItem[] items = getLastHandledItems();
			// When no last-handled items are reported, it falls back to every item passed to the
			// constructor.
			return (items == null? _items:items);
		}
		protected internal override bool refreshIsNeeded()
		{
			// Refreshes only when syncUI was requested and the base class also asks for a refresh;
			// if either is false, there is no refresh.
			if (_synUI && base.refreshIsNeeded())
			{
				return true;
			}
			return false;
		}
		internal virtual void showRunBalloonTip(string caption, string msg)
		{
			// A null message means no tip is shown.
			if (msg == null)
			{
				return;
			}
			int handledItemsCount = getLastHandledItemsCount();
			// A handled count of zero or less gives a warning icon, and any positive count gives
			// an information icon.
			int icon = (handledItemsCount <= 0? SWT.ICON_WARNING : SWT.ICON_INFORMATION);
			// With several items, {0} and {1} in the message are filled with the handled and total
			// counts, so 2 of 3 items gives 2 and 3. With a single item, the message is shown as
			// it is.
			if (_items.Length > 1)
			{
				msg = com.daltedor.common.JTextUtil.format(msg, new object[]{ Integer.valueOf(handledItemsCount), Integer.valueOf(_items.Length) });
			}
			_sidebar.showBalloonTip(caption, msg, icon);
		}
		public virtual IResourceProvider.ISharingProvider getSharingProvider()
		{
			return _resourceProvider.getSharingProvider();
		}
	}
}

namespace com.daltedor.sharepoint.sidebar.operations
{
	using com.daltedor.configurations;
	using com.daltedor.contentlibrary;
	using com.daltedor.contentlibrary.metadata;
	using com.daltedor.sharepoint.sidebar.actions;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.operations.navigation;
	using com.daltedor.common;
	using ikvm.@internal;
	using java.util.logging;
	using RuntimeException = java.lang.RuntimeException;
	using Boolean = java.lang.Boolean;
	
	/// <summary>
	/// Context-menu operation that opens a view of items whose related field matches this item's
	/// lead-field value.
	/// </summary>
	[ActionInformation(type = ActionInformation.ActionType.__Enum.Read)]
	public class ShowRelatedItemsOperation : BaseNavigateOperation, OperationMenuAction.ContextMenuOperation
	{
		private static Logger Log;
		/// <summary>
		/// Used to derive the related field name when only the lead property is configured.
		/// </summary>
		private static string ParentPrefix;
		
		internal com.daltedor.sharepoint.view.ViewItem _item;
		internal string _relationValue;
		internal string _relatedFieldName;
		internal LibraryView _view;
		/// <summary>
		/// Static and true until the first init finishes, so the configuration state is logged once
		/// for all instances.
		/// </summary>
		internal static Boolean _logInit;
		public ShowRelatedItemsOperation(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem item) : base(getOpName(), sidebar)
		{
			this._item = item;
			// With a null item, init is skipped and _relationValue stays null, so isEnabled
			// returns false.
			if (this._item != null)
			{
				init();
			}
		}
		private void init()
		{
			// Items flagged node.UseGoToLocation are replaced by a view item built from their
			// access URL with the matching site configuration.
			if (this._item.isTrue("node.UseGoToLocation"))
			{
				ISiteConfiguration config = _sidebar.getOrCreateConfigurationFromContentNode(this._item.getContentNode());
				this._item = SiteHelper.createViewItemFromUrl(config, this._item.getAccessUrl());
			}
			if (SidebarConfiguration.ShowRelatedItems.isTrue())
			{
				string leadingFieldName = SidebarConfiguration.ShowRelatedItemsLeadProperty.getValue();
				this._relatedFieldName = SidebarConfiguration.ShowRelatedItemsProperty.getValue();
				// For example, lead property ObjectID with no related property configured gives
				// ParentObjectID.
				if (JTextUtil.IsNullOrEmpty(this._relatedFieldName) && JTextUtil.notEmpty(leadingFieldName))
				{
					this._relatedFieldName = ShowRelatedItemsOperation.ParentPrefix + leadingFieldName;
				}
				// Both names must be non-empty. Otherwise _relationValue stays null and the
				// operation is disabled.
				if (JTextUtil.notEmpty(leadingFieldName) && JTextUtil.notEmpty(this._relatedFieldName))
				{
					this._relationValue = this._item.getValueForField(leadingFieldName, true);
					if (ShowRelatedItemsOperation._logInit.booleanValue())
					{
						ShowRelatedItemsOperation.Log.info(JTextUtil.format("ShowRelatedItems is ON: ObjectIDKey={0} ParentObjectIDKey={1}", new object[]
						{
							leadingFieldName,
							this._relatedFieldName
						}));
					}
				}
				else
				{
					if (ShowRelatedItemsOperation._logInit.booleanValue())
					{
						ShowRelatedItemsOperation.Log.fine("ShowRelatedItems is OFF (column names defined to null)");
					}
				}
			}
			else
			{
				if (ShowRelatedItemsOperation._logInit.booleanValue())
				{
					ShowRelatedItemsOperation.Log.fine("ShowRelatedItems is OFF");
				}
			}
			// Reached on every path, so later instances skip the logging.
			ShowRelatedItemsOperation._logInit = Boolean.valueOf(false);
		}
		static ShowRelatedItemsOperation()
		{
			ShowRelatedItemsOperation.Log = Logger.getLogger(ClassLiteral<ShowRelatedItemsOperation>.Value.getName());
			ShowRelatedItemsOperation.ParentPrefix = "Parent";
			ShowRelatedItemsOperation._logInit = Boolean.valueOf(true);
		}
		public virtual bool isEnabled()
		{
			// Enabled only for a present item, with the feature switched on and a non-empty
			// relation value.
			if (this._item != null && SidebarConfiguration.ShowRelatedItems.isTrue() && JTextUtil.notEmpty(this._relationValue))
			{
				return true;
			}
			return false;
		}
		protected internal override void run()
		{
			// The same URL-based replacement as in init, applied again to the current _item before
			// the library is read.
			if (this._item.isTrue("node.UseGoToLocation"))
			{
				ISiteConfiguration config = _sidebar.getOrCreateConfigurationFromContentNode(this._item.getContentNode());
				this._item = SiteHelper.createViewItemFromUrl(config, this._item.getAccessUrl());
			}
			// When the related field is missing from the library, this logs a severe message and
			// throws a RuntimeException instead of building a view.
			FieldDefinition fieldDef = this._item.getLibrary().getFieldDefinition(this._relatedFieldName, true);
			if (fieldDef != null)
			{
				LibraryViewFactory viewFactory = this._item.getLibrary().getViewFactory();
				// Filters on related field equal to this item's relation value. The view name
				// comes from configuration, with the message as its default.
				LibraryView viewFilter = viewFactory.createQueryView(SidebarConfiguration.ShowRelatedItemsTempViewName.getValue(SideBarMessages.ShowRelatedItemsViewName), fieldDef, this._relationValue, CamlOperator.Eq);
				LibraryView recursiveView = viewFactory.createRecursiveView(this._item.getLibrary(), false);
				this._view = viewFactory.combineViews(recursiveView, viewFilter, CamlLogicalOperator.And);
				// The result is the default view OR (recursive view AND filter). It is stored in
				// _view for onGetNextOperation.
				this._view = viewFactory.combineViews(viewFactory.getDefaultView(this._item.getLibrary()), this._view, CamlLogicalOperator.Or);
				return;
			}
			ShowRelatedItemsOperation.Log.severe(JTextUtil.format("Field {0} was not found in library.", new object[]
			{
				this._relatedFieldName
			}));
			throw new RuntimeException(SideBarMessages.ShowRelatedItemsBadCondException);
		}
		public virtual ContextMenuAction createAction()
		{
			OperationMenuAction action = new OperationMenuAction(this, "top", getOpName(), FabricImages.Share);
			action.trackItem(this._item);
			action.trackMarketing(true);
			return action;
		}
		/// <summary>
		/// Explicit interface member that forwards to the inherited start.
		/// </summary>
		bool OperationMenuAction.ContextMenuOperation.start()
		{
			return start();
		}
		private static string getOpName()
		{
			return SidebarConfiguration.ShowRelatedItemsTitle.getValue(SideBarMessages.ShowRelatedItemsOperationName);
		}
		protected internal override OperationBase onGetNextOperation()
		{
			com.daltedor.sharepoint.view.ViewItem filterItem = this._item.createViewItem(this._item.getLibrary());
			OperationBase nextOp;
			// When run did not set a view, navigation falls back to the base operation's next
			// step.
			if (this._view != null)
			{
				nextOp = new NavigateToView(this._sidebar, this._view, filterItem);
			}
			else
			{
				nextOp = base.onGetNextOperation();
			}
			return nextOp;
		}
		/// <summary>
		/// Explicit interface member that forwards to the inherited getName.
		/// </summary>
		string OperationMenuAction.ContextMenuOperation.getName()
		{
			return getName();
		}
	}
}
