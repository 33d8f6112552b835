using System;

using java.io;
using java.util;
using java.util.logging;

using org.eclipse.jface.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.dnd;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.win32;

using com.daltedor.contentlibrary;

using com.daltedor.configurations;

using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.sidebar.@internal;

using com.daltedor.sharepoint.view;

using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : org.eclipse.ui.part.ViewPart, SidebarPluginContext, SidebarModelChangedListener, JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, PropertiesTabContainer.PropertiesTabListener,
		PropertyChangedListener, PropertiesHolderViewPart, ILicenseChanged, org.eclipse.ui.ISizeProvider, IUIWidgetsHandler, FocusHandler
	{
		/// <summary>
		/// Builds the back/forward drop-down from the navigation history, newest entry at the top,
		/// with the current entry checked and set as the default item. Returns null when there are
		/// fewer than two entries, so no menu is shown.
		/// </summary>
		public virtual Menu initNavigationHistoryDropMenu( Menu menu )
		{
			NavigationHistory history = _model.getNavigationHistory();
			if( history.size() < 2 )
			{
				return null;
			}

			IHistoryItem[] items = history.getItems();
			int cursor = history.getCursor();

			// Shows a window of at most 12 entries that reaches up to 6 past the cursor. The end
			// is clamped first, then the start, and then the end is recomputed so that short
			// histories still fill the window. With 20 items and cursor 3: lastIndex 9, first 0,
			// then lastIndex 12, so items 0..11 are shown. With cursor 18: lastIndex 20, first 8.
			int lastIndex = Math.Min( items.Length, cursor + 6 );
			int first = Math.Max( 0, lastIndex - 12 );
			lastIndex = Math.Min( items.Length, first + 12 );

			// Walks downwards so that later history entries appear above earlier ones. The loop
			// variable is one past the array index.
			for( int i = lastIndex ; i > first ; i-- )
			{
				int index = i - 1;

				IHistoryItem item = items[ index ];

				MenuItem menuItem = new MenuItem( menu, SWT.RADIO );
				menuItem.setImage( item.getIcon() );
				menuItem.setText( JTextUtil.escapeUI( Favorite.trimBreadCrumbs( item.getTitle(), 20 ) ) );
				menuItem.setSelection( cursor == index );

				if( menuItem.getSelection() )
				{
					menu.setDefaultItem( menuItem );
				}

				menuItem.addSelectionListener( new NavigationHistoryItemListener( this, index ) );
			}

			return menu;
		}

		/// <summary>
		/// Carries the absolute history index, not the menu position, so a selection goes to the
		/// matching history entry.
		/// </summary>
		private sealed class NavigationHistoryItemListener : SelectionAdapter
		{
			private readonly SideBarViewPart _owner;
			private readonly int _index;

			internal NavigationHistoryItemListener( SideBarViewPart owner, int index )
			{
				_owner = owner;
				_index = index;
			}

			public override void widgetSelected( SelectionEvent e )
			{
				_owner.onNavigationHistoryItemSelected( _index );
			}
		}

		/// <summary>
		/// Item-specific actions are always disabled here, whatever the configuration state. Only
		/// refresh, favorites and search follow it, and search also needs the navigation content to
		/// allow it.
		/// </summary>
		private void enableSiteUIWidgets( bool hasConfiguration )
		{

			if( _documentsTab != null )
			{
				_documentsTab.refreshPersonalControl();
			}
			if( _peopleTab != null )
			{
				_peopleTab.refreshPersonalControl();
			}

			_actionsManager.getActionDelete().setEnabled(false);
			_actionsManager.getActionRename().setEnabled(false);
			_actionsManager.getActionUpload().setEnabled( false );

			_actionsManager.getActionRefresh().setEnabled( hasConfiguration );
			_actionsManager.getActionFavorites().setEnabled( hasConfiguration );
			_actionsManager.getActionSearch().setEnabled( hasConfiguration && _model.getNavigationContent().IsSearchEnabled() ? true : false );

			_actionsManager.getActionViews().setEnabled( false );
			_actionsManager.getActionTagsFilter().setEnabled( false );
			_actionsManager.getActionSyncToOffline().setEnabled( false );
		}

		public virtual void enableUIWidgets( bool isEnabled, bool refCount )
		{

			enableUIWidgets( ( isEnabled ), ( refCount ), (SidebarOperation)null );
		}

		private ActionCapability getActionCapability( ViewItem[] items )
		{
			return new ActionCapability( this, items, (IStructuredSelection)null );
		}

		/// <summary>
		/// Returns true whenever a property editor URL is configured, even when there are no items
		/// and nothing is opened. Returns false only when no editor URL is set.
		/// </summary>
		public virtual bool openPropertyEditorOnWeb( ViewItem[] viewItems, bool refresh )
		{

			if( JTextUtil.notEmpty( com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration.getUploadConfiguration().getPropertyEditorUrl() ) )
			{
				getSharepointExplorer().select( viewItems, /* isKeepAnchorOfSameViewItemTree = */false );
				if( JColl.hasElements( viewItems ) )
				{
					// The editor URL loses its trailing slash and the first item's access URL is
					// appended, so only viewItems[0] is edited.
					string url = JTextUtil.format( "{0}{1}", new object[] { JFileUtil.removeTrailingSlash( com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration.getUploadConfiguration().getPropertyEditorUrl() ), viewItems[ 0 ].getAccessUrl() } );
					WebUtils.browseTo( url, "", Logger.getLogger( "CustomPropertyBrowser" ) , false );

					if( refresh )
					{
						new RefreshOperation( this, RefreshLevel.ItemsRefresh ).start();
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Type 0 is a single-document check-in and type 1 a multi-document one. nodes must hold at
		/// least one element, because nodes[0] is read for the library's versioning flags either
		/// way.
		/// </summary>
		public virtual CheckInDialog createCheckinDialog( Document[] nodes, string commentSuggestion )
		{
			int type = ( nodes.Length <= 1 ? 0 : 1 );

			Document node = nodes[ 0 ];

			int enableVersionning = ( LibraryItem.areVersionsEnabled( node.getLibrary() ) ? 1 : 0 );
			int enableMinorVersionning = ( LibraryItem.areMinorVersionsEnabled( node.getLibrary() ) ? 1 : 0 );

			string currentVersion = "";
			string targetVersion = "";
			string targetCancelVersion = "";

			if( type == 0 )
			{
				currentVersion = node.getVersion();

				int major = 0;
				int minor = 0;

				if( currentVersion != null )
				{
					// The split is limited to two parts, so everything after the first dot is
					// parsed as the minor number. A version like "1.2.3" makes parseInt throw, and
					// so does any non-numeric part.
					string[] versions = currentVersion.Split( new char[] { '.' }, 2 );
					major = java.lang.Integer.parseInt( versions[ 0 ] );
					if( versions.Length > 1 )
					{
						minor = java.lang.Integer.parseInt( versions[ 1 ] );
					}
				}

				// The target is always the next major version. "3.2" gives "4.0", and a null
				// version gives "1.0".
				targetVersion = java.lang.String.valueOf( major + 1 ) + ".0";

				targetCancelVersion = null;
				// A cancel target exists only for minors above 1. "3.2" gives "3.1", while "3.1"
				// and "3.0" give null.
				if( minor > 1 )
				{
					targetCancelVersion = major + "." + (minor-1);
				}
			}

			return new CheckInDialog( type, (enableVersionning != 0), (enableMinorVersionning != 0), currentVersion, targetVersion, targetCancelVersion, commentSuggestion, getDialogsShell() );
		}

		public virtual void setFocus( bool force )
		{

			// Does nothing while the part is closed or the table explorer is gone, so it can be
			// called during teardown.
			if( !ifPartOpened() || JUIUtil.isDisposedOrNull( _sharepointTableExplorer ) )
			{
				return;
			}

			if( _topmostContainer.getTopControl() == _wrap )
			{
				_sharepointTableExplorer.focusControl( force );
			}
			else
			{
				JUIUtil.setFocus( _topmostContainer.getTopControl(), force );
			}
		}

		public virtual void delete( ViewItem[] items, bool askUser )
		{

			getUserOperations().delete( items, ( askUser ) );
		}

		/// <summary>
		/// The configured template id must contain exactly one '=' to override the default key and
		/// value. Any other shape silently keeps the defaults.
		/// </summary>
		public static bool isBeldadexETMContentType( string templateUrl )
		{
			// app=Beldadex.ETM
			string queryString = "app";
			string value = "Beldadex.ETM";

			string templateId = ExtensionsHelper.getConfigurationProvider().getGlobalSitesConfiguration().getBeldadexContentTypeTemplateId();
			if( JTextUtil.notEmpty( templateId ) )
			{
				string[] values = java.lang.String.instancehelper_split( templateId, "=" );
				if( values.Length == 2 )
				{
					queryString = values[ 0 ];
					value = values[ 1 ];
				}
			}

			if( JTextUtil.notEmpty( templateUrl ) )
			{
				if( UriQueryBuilder.getParamValue( templateUrl, queryString ).Equals( value ) )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// HTML content types are always unhandled. ASPX ones are unhandled unless the type is a
		/// document link and creating links to documents is not switched off. Beldadex templates are
		/// unhandled when the template manager is unsupported.
		/// </summary>
		private bool isUnhandledContentType( ContentType ct )
		{
			string extension = ct.getFileExtension();

			int allowCreateDocumentLink = ( ct.isTrue( "com.daltedor.contentlibrary.ContentType.IsDocumentLink" ) && ! com.daltedor.configurations.GlobalSitesConfiguration.AllowCreateLinkToDocument.isFalse() ) ? 1 : 0;

			if( ( isBeldadexETMContentType( ct.getDocumentUrl() ) && ! ExtensionsHelper.getConfigurationProvider().getGlobalSitesConfiguration().supportBeldadexTemplateManager() ) ||
				( allowCreateDocumentLink == 0 && extension.Equals( "aspx", StringComparison.OrdinalIgnoreCase ) ) ||
				extension.Equals( "html", StringComparison.OrdinalIgnoreCase ) )
			{
				return true;
			}

			return false;
		}

		private ContentNode getCurrentNode()
		{
			return getCurrentLocation() != null ? getCurrentLocation().getContentNode() : null;
		}

		public virtual NewItemsActionsProvider getNewItemsActionsProvider( bool forToolBarOnly )
		{

			return new NewItemsActionsProvider( this, this, forToolBarOnly );
		}

		public virtual InputDialog getInputNameDialog( string title, string initialValue, IInputValidator validator )
		{
			JUIUtil.NonEmptyInputDialog dialog= new JUIUtil.NonEmptyInputDialog( getDialogsShell(), title, SideBarMessages.EnterName, initialValue, validator, title );

			return dialog;
		}

		public virtual void informOnFailure( Exception ex, string msgBoxTxt, bool moreDetails )
		{

			informOnFailure( ex, getDocumentsDialogTitle(), msgBoxTxt, ( moreDetails ) );
		}

		public virtual void informOnItemFailure( Exception ex, string msgBoxTxt, string itemName )
		{
			string errMessage = ResourceProvider.instance( this ).getErrorMessage( ex, null, new object[ 0 ] );
			informOnFailure( null, JTextUtil.getMoreDetails( errMessage, JTextUtil.format( msgBoxTxt, new object[] { itemName } ) ) );
		}

		public virtual void informOnFailure( Exception ex, string msgBoxTxt )
		{
			informOnFailure( ex, msgBoxTxt, false );
		}

		public virtual void informOnFailure( Exception ex, string msgBoxTitle, string msgBoxTxt, bool moreDetails )
		{

			( (SidebarErrorHandler)_errorHandlers.getPublisher() ).handleError( msgBoxTitle, msgBoxTxt, SidebarErrorHandler.ErrorStyle.ERROR, ex, (moreDetails) );
		}

		/// <summary>
		/// The contents and transfer arrays are matched by position, so their orders must stay in
		/// step. In file mode, only the file descriptors and the internal data go on the clipboard.
		/// Otherwise HTML and plain-text URLs are offered as well.
		/// </summary>
		private void copy( IAccessibleItem[] items, bool dndFiles, bool move )
		{

			if( JColl.isNullOrEmpty( items ) )
			{
				return;
			}

			LogUtils.LogMethodInfo( Log, "copy", getItems4CopyPresentation( items ) );

			// we have "items" in selection, pack them into File Descriptor DnD data
			FileDescriptorTransfer.FileDescriptorDnDContent dndClipboardContent = createFileDescriptorDnDContents( ViewItem.getDndClipboardItems( items, move ) );
			HTMLTransfer htmlTransfer = HTMLTransfer.getInstance();
			TextTransfer textTransfer = TextTransfer.getInstance();
			FileDescriptorTransfer fileDescriptorsTransfer = FileDescriptorTransfer.getInstance();
			InternalFileTransfer internalFileTransfer = getInternalFileTransfer();
			object contentArray = getInternalDndContents( items, move );

			if( dndFiles )
			{
				getClipboard().setContents( new object[]{ dndClipboardContent, contentArray }, new Transfer[]{ fileDescriptorsTransfer, internalFileTransfer} );
			}
			else
			{
				string urls = formatItemURLs( items, false );
				string htmlUrls = formatItemURLs( items, true );

				getClipboard().setContents( new object[]{ htmlUrls, urls, dndClipboardContent, contentArray }, new Transfer[]{ htmlTransfer, textTransfer, fileDescriptorsTransfer, internalFileTransfer } );
			}
		}

		/// <summary>
		/// A null input gives null, and null entries stay null in the result.
		/// </summary>
		public virtual object[] getItems4CopyPresentation( IAccessibleItem[] items )
		{
			object[] its = null;

			if( items != null )
			{
				its = new object[ items.Length ];
				for( int i = 0; i < items.Length; ++i )
				{
					if( items[ i ] != null )
					{
						its[ i ] = items[ i ].getAccessUrl( true );
					}
				}
			}

			return its;
		}

		/// <summary>
		/// Only documents and folders become file providers. Any other item is skipped. Each
		/// failing item is logged and skipped, so one bad item never stops the rest.
		/// </summary>
		public virtual FileDescriptorTransfer.FileDescriptorDnDContent createFileDescriptorDnDContents( java.lang.Iterable items )
		{
			ArrayList fileProviders= new ArrayList();
			HashSet usedTempFileNames= new HashSet();

			for( Iterator i= items.iterator(); i.hasNext(); )
			{
				IAccessibleItem item= null;

				try
				{
					item= (IAccessibleItem) i.next();

					IDownloadableItem docItem= ( item is IDownloadableItem ? (IDownloadableItem) item : null );
					if( docItem == null && ! ( item is FolderItem ) )
					{
						// if neither a document, nor a folder
						continue;
					}

					IDownloadableItem[] downloadableItems = new IDownloadableItem[] { docItem };

					ViewItem owner= ( docItem != null ? docItem.getOwner() : (FolderItem)item );
					bool isFolder= ( item is FolderItem );
					// The names reserved while building the relative path are merged into the
					// shared set only once the item is accepted. This keeps a skipped duplicate
					// from reserving names.
					HashSet tempDirUsedTempFileNames= new HashSet();
					string relPath= getRelPathForItem( owner, tempDirUsedTempFileNames );

					string tempFileName= item.getName();
					if( JTextUtil.notEmpty( relPath  ) )
					{
						if( docItem != null )
						{
							tempFileName= new File( relPath, docItem.getName() ).getPath();
						}
						else
						{
							tempFileName= relPath;
						}
					}

					if( docItem != null || isFolder )	// folder additional checks
					{
						// A second item mapping to the same temp path is dropped, so the drop
						// never holds two files with one name.
						if( usedTempFileNames.contains( tempFileName ) )
						{
							continue;
						}
					}

					// A size of -1 marks the length as not known up front.
					DownloadableFileProvider fileProvider= new DownloadableFileProvider( this, tempFileName, -1L, "", owner, docItem, downloadableItems );
					fileProvider.isFolder= isFolder;
					fileProvider.progressUIIsShown= true;

					usedTempFileNames.addAll( tempDirUsedTempFileNames );
					fileProviders.add( fileProvider );
				}
				catch( Exception ex )
				{
					Log.log( Level.SEVERE,  JTextUtil.format( SideBarMessages.FailedToDownload, new object[] { (item == null) ? "" : item.getName() } ), ex );
				}
			}

			return new FileDescriptorTransfer.FileDescriptorDnDContent( this, (DnDFileProvider[]) fileProviders.toArray( new DnDFileProvider[ 0 ] ) );
		}

		public virtual InternalFileTransfer getInternalFileTransfer()
		{
			return InternalFileTransfer.getInstance();
		}

		/// <summary>
		/// Internal data is all-or-nothing. A single site, library or non-view item, or a folder
		/// while internal folder drag is disabled, yields an empty array for the whole selection.
		/// </summary>
		private object getInternalDndContents( IAccessibleItem[] items, bool move )
		{

			ArrayList results = new ArrayList();

			// Resets the tracked drag state before the items of this copy are added to it.
			InternalDnDData.startNewState();

			foreach( IAccessibleItem item in items )
			{
				// do not handle internal if there is at least one non-viewitem
				// folders are also viewitems (FolderItem) so no problem here
				if( !(item is ViewItem) || item is SiteItem || item is LibraryItem )
				{
					return new InternalDnDData[0];
				}

				ViewItem viewItem = (ViewItem)item;

				// folders' inernal dnd is disabled in configuration
				if( viewItem is FolderItem && DNDConfiguration.InternalFolderDragAndDrop.isFalse() )
				{
					return new InternalDnDData[0];
				}

				string accessUrl = viewItem.getContentNode().getUrl();
				string fileName = viewItem.getName();
				string siteUrl = viewItem.getSiteUrl();
				string parentPath = viewItem.getParentNode().getPath();

				// When the access URL does not start with site + parent path + name, the site URL
				// is rebuilt from the access URL. It is cut just before the parent-path match and
				// drops the one character before it. A match at position 0 or no match keeps the
				// original site URL.
				if( ! accessUrl.StartsWith( concatPath( concatPath( siteUrl, parentPath ), fileName ), StringComparison.Ordinal ) )
				{
					// site is a sub-site of a mounted library
					// site url needs to be recalculated
					int pos = accessUrl.IndexOf( concatPath( parentPath, fileName ), StringComparison.Ordinal );
					if( pos > 0 )
					{
						siteUrl = accessUrl.Substring( 0, pos - 1 );
					}
				}

				// Items without a library carry an empty library id rather than null.
				string libraryUrl = ( viewItem.getContentNode().getLibrary() == null ? "" : viewItem.getContentNode().getLibrary().getId() );
				string itemName = viewItem.getName();
				InternalDnDData result = new InternalDnDData( siteUrl, libraryUrl, parentPath, itemName,
						( viewItem is DocumentItem ), move, getClipboard() );

				results.add( result );

				InternalDnDData.addToState( viewItem );
			}

			return (InternalDnDData[]) results.toArray( new InternalDnDData[ results.size() ] );
		}

		public virtual string formatItemURLs( IAccessibleItem[] items, bool bHtml )
		{

			return formatItemURLs( items, ( bHtml ), false, true );
		}
	}
}
