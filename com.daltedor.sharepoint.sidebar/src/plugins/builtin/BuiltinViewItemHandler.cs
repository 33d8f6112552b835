/*
 * Turns content-library nodes into sidebar view items by double dispatch. createDefaultViewItem
 * hands a new ViewItemCreator to the node's accept. The visit override for that kind of node
 * builds the matching view item with the given site configuration, and getResult returns it.
 * BuiltinViewItemHandler offers this as createViewItem and passes document opening to
 * BuiltinOpenDocumentHandler.
 */
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using Obvaro.SDK;
using org.eclipse.core.runtime;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	public class BuiltinViewItemHandler : object, SidebarPluginViewItemHandler
	{
		/// <summary>
		/// Holds the result of a single visit. Each visit method overwrites m_result, so one
		/// creator serves one node, and m_result stays null until some visit override runs.
		/// </summary>
		internal class ViewItemCreator : ContentNodeVisitor
		{
			private ISiteConfiguration _config;

			private ViewItem m_result;

			public ViewItemCreator(ISiteConfiguration config)
			{
				this._config = config;
			}

			public override void visitContentSite(ContentSite site)
			{
				this.m_result = new SiteItem(site, this._config);
			}

			public override void visitFolder(Folder fldr)
			{
				this.m_result = new FolderItem(fldr, this._config);
			}

			public override void visitDocumentSet(DocumentSet fldr)
			{
				this.m_result = new DocumentSetItem(fldr, this._config);
			}

			public override void visitDocument(Document doc)
			{
				this.m_result = new DocumentItem(doc, this._config);
			}

			/// <summary>
			/// Custom list items and mailbox documents both map to CustomListItemViewItem, so the
			/// two kinds get the same view item type.
			/// </summary>
			public override void visitCustomListItem(Document doc)
			{
				this.m_result = new CustomListItemViewItem(doc, this._config);
			}

			public override void visitLibrary(ContentLibrary lib)
			{
				this.m_result = new LibraryItem(lib, this._config);
			}

			public override void visitVirtualLibrary(ContentLibrary lib)
			{
				this.m_result = new VirtualLibraryItem(lib, this._config);
			}

			public override void visitOfflineLibrary(FsLibrary lib)
			{
				this.m_result = new OfflineLibraryItem(lib, this._config);
			}

			public override void visitCalendarLibrary(CalendarLibrary lib)
			{
				this.m_result = new CalendarLibraryViewItem(lib, this._config);
			}

			public override void visitQueryFolder(QueryFolder folder)
			{
				this.m_result = new QueryFolderItem(folder, this._config);
			}

			public override void visitQueryLibrary(QueryLibrary lib)
			{
				this.m_result = new QueryLibraryItem(lib, this._config);
			}

			public override void visitQuerySite(QuerySite site)
			{
				this.m_result = new QuerySiteItem(site, this._config);
			}

			public override void visitMailboxDocument(Document doc)
			{
				this.m_result = new CustomListItemViewItem(doc, this._config);
			}

			public virtual ViewItem getResult()
			{
				return this.m_result;
			}
		}

		/// <summary>
		/// A new creator is built on each call, so no result carries over from another node. If
		/// accept calls none of the overrides, the returned item is null.
		/// </summary>
		public static ViewItem createDefaultViewItem(ContentNode node, ISiteConfiguration configuration)
		{
			BuiltinViewItemHandler.ViewItemCreator viewItemCreator = new BuiltinViewItemHandler.ViewItemCreator(configuration);
			node.accept(viewItemCreator);
			return viewItemCreator.getResult();
		}

		public BuiltinViewItemHandler()
		{
		}

		public virtual ViewItem createViewItem(ContentNode node, ISiteConfiguration configuration)
		{
			return BuiltinViewItemHandler.createDefaultViewItem(node, configuration);
		}

		public virtual EmailDetails createEmailDetails(DocumentItem doc, IUploadItemData uplodaData)
		{
			return null;
		}

		/// <summary>
		/// Opens the item through a new BuiltinOpenDocumentHandler, passing uiCtx before monitor in
		/// that call's own argument order, and returns true once that call returns.
		/// </summary>
		public virtual bool openDocumentItem(IDownloadableItem item, bool edit, IProgressMonitor monitor, UIOperationContext uiCtx)
		{
			new BuiltinOpenDocumentHandler().openDocument(item, edit, uiCtx, monitor);
			return true;
		}
	}
}
