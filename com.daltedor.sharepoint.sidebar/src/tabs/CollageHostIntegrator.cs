/*
 * Receives collage callbacks and routes each one: composing mail, error reports and opening stored
 * messages go to the Outlook connector, plain URLs are shown in the sidebar's document tab, and
 * saves run as a separate operation. Opening a document resolves the URL to a view item through
 * its site configuration. If the result is not a document, or resolving throws, the URL is handed
 * to the system launcher. The sidebar and browser host are set once at construction and shared by
 * all callbacks.
 */
using System;
using com.daltedor.common;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using java.util.logging;
using org.eclipse.swt.program;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	
	public class CollageHostIntegrator:ICollageEventHandler.CollageEventHandlerAdapter
	{
		public CollageHostIntegrator(com.daltedor.sharepoint.sidebar.controls.BrowserHost browserHost, SideBarViewPart sidebar)
		{
			
			_sidebar = sidebar;
			_browserHost = browserHost;
		}


		public override void  onMailCreate(System.String subject, System.String body)
		{
			ExtensionsHelper.getOutlookConnector().generateMail(subject, body);
		}

		public override void  onErrorReport(System.String subject, System.String body)
		{
			ExtensionsHelper.getOutlookConnector().generateErrorReport(subject, body);
		}


		public override void  onMailOpen(System.String entryId)
		{
			// A false result means the message could not be opened, so the user gets a warning on
			// the sidebar's dialog shell.
			if (ExtensionsHelper.getOutlookConnector().openMessageById(entryId) == false)
			{
				JUIUtil.openWarningMessageBox(com.daltedor.sharepoint.sidebar.dialogs.DialogMessages.CollageItemNotFoundTitle,
				                                            com.daltedor.sharepoint.sidebar.dialogs.DialogMessages.CollageItemNotFoundText, _sidebar.getDialogsShell());
			}
		}

		public override void  onOpenUrl(System.String url)
		{
			if (_sidebar != null)
			{					
				_sidebar.selectDocumentTab(false);
				_sidebar.gotoLocation(url);
			}
		}

		public override bool onOpenDocument(System.String url)
		{
			Log.info("Collage: OpenDocument for url: " + url);
			try
			{
				ViewItem viewItem = SiteHelper.createViewItemFromUrl(SiteHelper.findSiteConfiguration(url),url);				
				// Only DocumentItem results open through the sidebar's user operations; any other
				// item kind goes to launchLink, and the caller gets that call's result.
				return viewItem is DocumentItem ? _sidebar.getUserOperations().open(viewItem) : launchLink(url);
			}
			catch (System.Exception e)
			{
				// Any failure, such as an unmatched site configuration, is logged and the URL is
				// still launched.
				Log.log(Level.SEVERE, "Collage: Failed to openDocument for url: " + url, e);
				return launchLink(url);
			}
		}

		private static bool launchLink(System.String url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
			{
				Log.warning("Collage: Not launching url: " + url);
				return false;
			}
			return Program.launch(url);
		}

		public override void onSaveToSharePoint(string transactionId, string mailEntryId, string locationUrl, string topics, string column)
		{
			// The save runs as its own operation, so this callback returns without waiting for its
			// outcome.
			new SaveToSharePointFromCollageOperation(_browserHost, _sidebar, transactionId, mailEntryId, locationUrl, topics, column).start();
		}




		private SideBarViewPart _sidebar;
		private readonly com.daltedor.sharepoint.sidebar.controls.BrowserHost _browserHost;
		private static readonly Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<CollageHostIntegrator>.Value.getName());
	}
}
