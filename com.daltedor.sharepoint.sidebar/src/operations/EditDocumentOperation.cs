/*
 * Opens a sidebar document for editing. run rejects a document checked out to a local library, and
 * checks the file out when the library requires checkout and it is not already checked out. It
 * then logs the edit and hands the document to the plugin chain's view item handler, which opens
 * it locally. Whether a checkout happened is remembered, so refreshIsNeeded allows a refresh only
 * when the checkout status changed.
 */
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;

using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class EditDocumentOperation : SidebarItemsOperation
	{
		private static readonly Logger Log = Logger.getLogger(typeof (EditDocumentOperation).FullName);

		private readonly DocumentItem _document;
		/// <summary>
		/// Set only after the document opens, so it stays false if checkout or opening throws.
		/// </summary>
		private bool _doRefresh;

		public EditDocumentOperation(SideBarViewPart sidebar, DocumentItem document) 
			: base(JTextUtil.format(SideBarMessages.Edit, new object[] {document.getName()}), sidebar, 0)
		{
			_document = document;
		}
	
		/// <exception cref="System.Exception"></exception>
		/// <exception cref="SharepointClientRuntimeOperationCanceledException"></exception>
		/// <exception cref="Throwable"></exception>
		/// <throws>Exception</throws>
		/// <throws>SharepointClientRuntimeOperationCanceledException</throws>
    /// <throws>Throwable</throws>
		protected internal override void run()
		{
			base.run();
			Log.log(Level.FINE, JTextUtil.format("Editing document {0}", new object[] {_document.getAccessUrl()}));
			// First, checkout the document
			// Check if it's checked out to a local library (archive?). checkout isn't allowed in this case
			if (_document.isCheckedoutToLocal())
			{
				// Thrown before any checkout, usage logging or opening takes place.
				throw new ServiceOperationFailedException(SideBarMessages.DocumentCheckedOutToLocal);
			}

			// Computed once and reused as _doRefresh, so skipping checkout here also skips the
			// later refresh.
			bool isCheckoutRequired = !(_document.isCheckedOut()) && LibraryItem.requiresCheckout(_document.getLibrary());
			if (isCheckoutRequired)
			{
			  _document.getDocument().checkOutFile(false);
			}
		
			usageLogActivity(UsageInfo.DocumentEdit, _document.getName(), null);

			// Second, open the file (download it locally)
			SidebarPluginViewItemHandler handler = ExtensionsHelper.getSidebarPluginsChain().getViewItemHandler();
			handler.openDocumentItem(_document, true, getMonitor(), _sidebar.getUIOperationCtx());
			
			// refresh needed for checkout status updated
			_doRefresh = isCheckoutRequired;
		}
		
		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		/// <exception cref="System.Exception"></exception>
		protected internal override void onUIError(System.Exception e)
		{
			_sidebar.informOnFailure(e, JTextUtil.format(SideBarMessages.FailedToDownload, new object[] {_document}));
		}

		protected internal override bool refreshIsNeeded()
		{
			// Both must hold: the base class can still veto a refresh, and an edit without
			// checkout never asks for one.
			if (_doRefresh && base.refreshIsNeeded())
				return true;
			return false;
		}
	}
}
