/*
 * Refreshes a set of selected library items and then opens the sidebar's properties form for them,
 * and provides the sidebar action that starts this work. The nested action is enabled only when
 * every item can be shown in the form. When run, it may open an SWT spy view if analytics enables
 * it, then tries the web property editor and falls back to this operation. The operation's
 * background run reloads field definitions and content nodes from the first item's library and
 * replaces the held items with rebuilt view items. The UI success callback then opens the form in
 * the stored mode with those items.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using FabricImages = com.daltedor.common.FabricImages;
	using ImgType = com.daltedor.common.ImgType;
	using JColl = com.daltedor.common.collections.JColl;
	using JPred = com.daltedor.common.collections.JPred;
	using SideBarMessages = com.daltedor.sharepoint.sidebar.SideBarMessages;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using ActionInformation = com.daltedor.sharepoint.sidebar.actions.ActionInformation;
	using ActionInformationAttribute = com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute;
	using SidebarItemsAction = com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemsAction;
	using AnalyticsConfiguration = com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration;
	using PropertiesTabContainer = com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer;
	using Document = com.daltedor.contentlibrary.Document;
	using ContentNode = com.daltedor.contentlibrary.ContentNode;
	using Folder = com.daltedor.contentlibrary.Folder;
	using ContentLibraryError = com.daltedor.contentlibrary.ContentLibraryError;
	using IPropertiesBase = com.daltedor.utils.IPropertiesBase;

	public class OpenItemFullPropertiesOperation : SidebarItemsOperation
	{
		private static Logger Log;

		/// <summary>
		/// Replaced by refreshed copies at the end of run, so onUISuccess shows current data; run
		/// and onUIError read element 0, so the array must not be empty.
		/// </summary>
		private ViewItem[] _items;

		private PropertiesTabContainer.PropertiesMode _mode;

		[ActionInformation(type = ActionInformation.ActionType.__Enum.Read)]
		public class ViewPropertiesAction : SidebarItemsAction
		{
			public ViewPropertiesAction(SideBarViewPart sidebar, BaseViewItem[] items) : base(sidebar, SideBarMessages.ViewProperties, "properties", items)
			{
				setImageDescriptor(FabricImages.EntryView.getDescriptor(ImgType.General));
				setDisabledImageDescriptor(FabricImages.EntryView.getDisabledDescriptor());
			}

			public override bool isEnabled()
			{
				return OpenItemFullPropertiesOperation.canFormViewProperties(getViewItems());
			}

			protected internal override void doRun()
			{
				try
				{
					// The spy view is opened only when analytics configuration turns it on; a
					// failure to open it is logged and does not stop the properties from opening.
					if (AnalyticsConfiguration.getConfiguration().getSwtSpyEnabled())
					{
						_sidebar.getViewSite().getPage().showView("org.eclipse.swt.tools.views.SpyView", null, org.eclipse.ui.IWorkbenchPage.__Fields.VIEW_VISIBLE);
					}
				}
				catch (org.eclipse.ui.PartInitException e)
				{
					OpenItemFullPropertiesOperation.Log.log(Level.SEVERE, "", e);
				}

				// When the web editor does not open the items, the in-app form is used instead,
				// always in document-view mode.
				if (!_sidebar.openPropertyEditorOnWeb(getViewItems(), true))
				{
					(new OpenItemFullPropertiesOperation(_sidebar, PropertiesTabContainer.PropertiesMode.PropertiesDocView, getViewItems())).start();
				}
			}
		}

		public static bool canUseProperties(ViewItem[] items)
		{
			// Both conditions must hold: at least one item, and every item carrying metadata.
			if (JColl.hasElements(items) && JColl.areAll(items, new ViewItem.PredHasMetadata()))
			{
				return true;
			}
			return false;
		}

		public static bool canEditProperties(ViewItem[] items)
		{
			// The three parts of the check are logged separately only at FINE level, so they are
			// not computed otherwise.
			if (OpenItemFullPropertiesOperation.Log.isLoggable(Level.FINE))
			{
				OpenItemFullPropertiesOperation.Log.fine(JTextUtil.format("Can Edit Props:  hasElements: {0}, supportMetadataEditing: {1}, areAllHaveMetadata: {2}", new object[]{java.lang.Boolean.valueOf(JColl.hasElements(items)), java.lang.Boolean.valueOf(JColl.hasElements(items) && JTextUtil.isTrue(items[0].getLibrary(), "library.SupportsMetadataEditing")), java.lang.Boolean.valueOf(JColl.hasElements(items) && JColl.areAll(items, new ViewItem.PredHasMetadata()))}));
			}
			// Only the first item's library is checked for metadata editing support, so the items
			// are treated as sharing one library.
			if (JColl.hasElements(items) && JTextUtil.isTrue(items[0].getLibrary(), "library.SupportsMetadataEditing") && JColl.areAll(items, new ViewItem.PredHasMetadata()))
			{
				return true;
			}
			return false;
		}

		public static bool canFormViewProperties(ViewItem[] items)
		{
			// Adds to canUseProperties the rule that no item may be a custom item.
			if (canUseProperties(items) && JColl.areAll(items, JPred.not(new ViewItem.PredIsCustomItem())))
			{
				return true;
			}
			return false;
		}

		public OpenItemFullPropertiesOperation(SideBarViewPart sidebar, PropertiesTabContainer.PropertiesMode mode, params ViewItem[] items) : base(SideBarMessages.OpenItemOperationName, sidebar, 0)
		{
			_items = items;
			_mode = mode;
		}

		protected internal override void run()
		{
			base.run();
			// Field definitions are reloaded before the nodes are fetched.
			_items[0].getLibrary().getFieldsDefinition(true);
			ContentNode[] refreshedNodes;
			// Libraries that can fetch nodes by id refresh the whole set in one call; otherwise
			// each node is refreshed on its own.
			if (((IPropertiesBase)_items[0].getLibrary()).isTrue("library.SupportsGetContentNodesById"))
			{
				refreshedNodes = _items[0].getLibrary().getRefreshedContentNodes(ViewItem.toContentNodes(_items));
			}
			else
			{
				refreshedNodes = new ContentNode[_items.Length];
				for (int i = 0; i < _items.Length; i++)
				{
					ContentNode node = _items[i].getContentNode();
					// Any node that is not a Document is handled as a Folder.
					if (node is Document)
					{
						refreshedNodes[i] = ((Document)node).getRefreshedDocument();
					}
					else
					{
						refreshedNodes[i] = ((Folder)node).getRefreshedFolder();
					}
				}
			}
			ViewItem[] refreshedViewItems = _items[0].createViewItems(refreshedNodes);
			// If fewer items come back than were sent, for example 3 selected and 2 returned, the
			// operation fails with ItemNotFound instead of opening a partial form.
			if (refreshedViewItems.Length != _items.Length)
			{
				throw ContentLibraryError.ItemNotFound.create();
			}
			else
			{
				_items = refreshedViewItems;
			}
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			_sidebar.openPropertiesForm(_mode, _items, new object[0]);
		}

		protected internal override void onUIError(System.Exception e)
		{
			// Failures are reported against the first item only.
			_sidebar.informOnFailure(e, SideBarMessages.OpenItemOperationErrorMessage, _items[0]);
		}

		protected internal override bool refreshIsNeeded()
		{
			// Opening properties changes nothing in the view, so no refresh follows.
			return false;
		}

		static OpenItemFullPropertiesOperation()
		{
			Log = Logger.getLogger(typeof(OpenItemFullPropertiesOperation).FullName);
		}
	}

}
