/*
 * Handles clicks on a document mentioned in a social activity by taking the sidebar to that
 * document. click picks one of three paths. A favorite whose full URL matches is navigated to
 * directly. A plain .aspx URL with no favorite is opened in a browser. Any other URL goes through
 * a URL navigation. Both navigation operations switch the sidebar to its document tab once their
 * UI start succeeds. When the URL navigation's chain finishes with that tab still selected, it
 * runs openView, which checks the explorer selection against the URL's site.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges
{
	public class DocumentRange : ClickableRange
	{
		private static global::java.util.logging.Logger _log;

		/// <summary>Makes sure the class is initialized (called before the first range is built).</summary>
		internal static void ClassInit()
		{
		}

		/// <summary>
		/// Yields a document only when exactly one explorer item is selected and its content node
		/// is a Document; no selection, several items or a non-document node give null.
		/// </summary>
		private com.daltedor.contentlibrary.Document findDocument(com.daltedor.sharepoint.sidebar.SideBarViewPart part)
		{
			global::com.daltedor.sharepoint.view.ViewItem[] selectedItems = part.getSharepointExplorer().getSelectedItems();
			if (selectedItems != null && selectedItems.Length == 1)
			{
				global::com.daltedor.contentlibrary.ContentNode contentNode = selectedItems[0].getContentNode();
				if (contentNode is com.daltedor.contentlibrary.Document)
				{
					return (com.daltedor.contentlibrary.Document)contentNode;
				}
			}
			return null;
		}

		private void navigateToFavorite(org.eclipse.swt.widgets.Shell shell, com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebarForShell = com.daltedor.sharepoint.sidebar.SideBarViewPart.getSidebarForShell(shell);
			(new DocumentNavigateToFavorite(this, sidebarForShell, fav)).start();
		}

		private void navigateToURL(org.eclipse.swt.widgets.Shell shell, string url, com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebarForShell = com.daltedor.sharepoint.sidebar.SideBarViewPart.getSidebarForShell(shell);
			(new DocumentNavigateToUrl(this, sidebarForShell, url, fav == null ? null : fav.getLibraryViewId(), fav == null ? null : fav.getLibraryTags())).start();
		}

		private void openView(com.daltedor.sharepoint.sidebar.SideBarViewPart part, string url)
		{
			global::com.daltedor.contentlibrary.Document document = findDocument(part);
			global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration currentSiteConfiguration = part.getCurrentSiteConfiguration();
			// All three must hold: a single selected document, a current site configuration, and a
			// URL under that site's URL; otherwise the else branch reports the document as not
			// found.
			if (document != null && currentSiteConfiguration != null && com.daltedor.common.JFileUtil.urlStartsWith(url, currentSiteConfiguration.getSiteUrl()))
			{
				global::com.daltedor.sharepoint.view.DocumentItem documentItem = (!(document is com.daltedor.contentlibrary.CustomListItem)) ? new com.daltedor.sharepoint.view.DocumentItem(document, currentSiteConfiguration) : new com.daltedor.sharepoint.view.CustomListItemViewItem(document, currentSiteConfiguration);
				// Only custom list items are opened through an action here; for other documents
				// this method does nothing further.
				if (documentItem.getContentNode() is com.daltedor.contentlibrary.CustomListItem)
				{
					new com.daltedor.sharepoint.sidebar.@internal.actions.OpenItemAction(part, documentItem).run();
				}
			}
			else
			{
				// Takes the part after the last '/', e.g. "…/Shared/report.docx" gives
				// "report.docx"; with no '/', LastIndexOf is -1, so the whole URL is kept. A URL
				// ending in '/' gives empty text, and no error is shown.
				string text = url.Substring(url.LastIndexOf('/') + 1);
				if (com.daltedor.common.JTextUtil.notEmpty(text))
				{
					part.showError(com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocNotFound, new object[] { text }), false);
				}
			}
		}

		static DocumentRange()
		{
			// The logger is named after the full type name and is handed to browseTo for the .aspx
			// path.
			_log = global::java.util.logging.Logger.getLogger(typeof(DocumentRange).FullName);
		}

		public DocumentRange(int start, com.daltedor.sharepoint.social.profile.sidebar.activities.@params.DocumentActivityParam param)
			: base(start, param)
		{
		}

		public override void click(org.eclipse.swt.widgets.Shell shell, Obvaro.SDK.Social.Internal.IActionsControl actionsControl)
		{
			global::com.daltedor.sharepoint.social.profile.sidebar.activities.@params.DocumentActivityParam param = (global::com.daltedor.sharepoint.social.profile.sidebar.activities.@params.DocumentActivityParam)getParam();
			// The favorite is used directly only when the URL equals its full URL exactly
			// (case-sensitive); otherwise it still goes to navigateToURL, which takes its view id
			// and tags.
			if (param.getFavorite() != null && param.getUrl().Equals(param.getFavorite().getFullUrl()))
			{
				navigateToFavorite(shell, param.getFavorite());
				return;
			}
			string text = param.getUrl();
			// The ".aspx" check ignores case and applies only without a favorite; such pages go to
			// the browser rather than through a sidebar navigation.
			if (param.getFavorite() == null && com.daltedor.common.JTextUtil.endsWithIgnoreCase(text, ".aspx"))
			{
				com.daltedor.sharepoint.sidebar.WebUtils.browseTo(text, null, _log);
			}
			else
			{
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration(text);
				// When the site configuration found for this URL has this flag set, special
				// characters are escaped before navigating.
				if (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.__n7d29ba537b145b07fbf5cccd.isTrue(siteConfiguration))
				{
					text = com.daltedor.utils.WebHelpers.escapeSpecialCharacters(text);
				}
				navigateToURL(shell, text, param.getFavorite());
			}
		}

		internal class DocumentNavigateToFavorite : com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToFavorite
		{
			internal DocumentRange outer;

			internal DocumentNavigateToFavorite(DocumentRange outer, com.daltedor.sharepoint.sidebar.SideBarViewPart part, com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
				: base(part, fav)
			{
				this.outer = outer;
			}

			protected internal override bool onUIStart()
			{
				bool started = base.onUIStart();
				if (started)
				{
					getSidebar().selectTab(getSidebar().getDocumentTab(), false);
				}
				return started;
			}
		}

		internal class DocumentNavigateToUrl : com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToUrl
		{
			/// <summary>
			/// Kept so OpenViewTask can reach openView on the range that started the navigation.
			/// </summary>
			internal DocumentRange outer;

			internal DocumentNavigateToUrl(DocumentRange outer, com.daltedor.sharepoint.sidebar.SideBarViewPart part, string url, string libraryViewId, string[] libraryTags)
				: base(part, url, libraryViewId, libraryTags)
			{
				this.outer = outer;
			}

			protected internal override bool onUIStart()
			{
				bool started = base.onUIStart();
				if (started)
				{
					getSidebar().selectTab(getSidebar().getDocumentTab(), false);
				}
				return started;
			}

			protected internal override void onChainFinally()
			{
				base.onChainFinally();
				// openView is skipped when a tab other than the document tab is selected when the
				// chain ends.
				if (getSidebar().getSelectedTab() == getSidebar().getDocumentTab())
				{
					com.daltedor.common.JUIUtil.syncExec(new OpenViewTask(this));
				}
			}

			internal class OpenViewTask : global::java.lang.Object, global::java.lang.Runnable
			{
				internal DocumentNavigateToUrl navigation;

				internal OpenViewTask(DocumentNavigateToUrl navigation)
				{
					this.navigation = navigation;
				}

				public virtual void run()
				{
					// Uses the sidebar and URL held by this navigation, so openView sees the same
					// URL that was navigated to.
					navigation.outer.openView(navigation.getSidebar(), navigation._url);
				}
			}
		}
	}
}
