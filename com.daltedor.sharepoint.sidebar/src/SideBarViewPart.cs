/*
 * A document sidebar view part for the Eclipse workbench. It finds the sidebar instance that
 * belongs to a shell, puts item addresses and links on the clipboard, builds drag-and-drop
 * payloads, runs paste, upload and favorite operations, and routes errors, sorting and navigation
 * requests. Most methods hand off to the navigation content, the favorite list, the user
 * operations object or dedicated operation classes. Along the way they read fields held by the
 * part, such as the favorite list, the panels and the disposed and part-opened flags. The copy
 * actions share formatItemURLs with the drag-and-drop code and write one usage-log entry per
 * copied item through usageLogActivity.
 */
namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : global::org.eclipse.ui.part.ViewPart, global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, global::com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, global::com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, global::com.daltedor.common.Disposable, global::org.eclipse.ui.services.IDisposable, global::com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, global::com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, global::com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, global::com.daltedor.sharepoint.sidebar.ILicenseChanged, global::org.eclipse.ui.ISizeProvider, global::com.daltedor.sharepoint.sidebar.IUIWidgetsHandler, global::com.daltedor.sharepoint.sidebar.FocusHandler
	{
		
		
		/// <summary>
		/// Finds the sidebar for a shell in two steps. It first checks the instance stored in the
		/// shell's data under this class's fully qualified name. If none is stored, it scans the
		/// workbench windows for one whose shell passes isParent against sh, and returns that
		/// window's active part when it is a sidebar, or else the view registered under VIEW_ID. It
		/// returns null for a disposed shell, when no window matches, or when the workbench lookup
		/// throws; the exception is logged as a warning.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 211, 66, 105, 131, 119, 100, 131, 103, 103, 104, 117, 116, 106, 101, 106, 115, 50, 229, 59, 255, 11, 76, 130 })]
		public static global::com.daltedor.sharepoint.sidebar.SideBarViewPart getSidebarForShell(global::org.eclipse.swt.widgets.Shell sh)
		{
			// SWT widgets throw when their data is read after disposal, so this check has to come
			// before getData.
			if (((global::org.eclipse.swt.widgets.Widget) sh).isDisposed())
			{
				return null;
			}
			// This is the fast path. The data key is the class name string, so any code that
			// stores the sidebar on a shell must use exactly the same key.
			global::com.daltedor.sharepoint.sidebar.SideBarViewPart v = (global::com.daltedor.sharepoint.sidebar.SideBarViewPart) ((global::org.eclipse.swt.widgets.Widget) sh).getData(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.SideBarViewPart>.Value.getName());
			if (v != null)
			{
				return v;
			}
			// PlatformUI.getWorkbench throws when no workbench is running. The catch below turns
			// that case, and any other failure in the scan, into a logged warning and a null
			// result.
			try
			{
				global::org.eclipse.ui.IWorkbench iw = global::org.eclipse.ui.PlatformUI.getWorkbench();
				if (iw != null)
				{
					global::org.eclipse.ui.IWorkbenchWindow[] iws = iw.getWorkbenchWindows();
					global::org.eclipse.ui.IWorkbenchWindow[] windows = iws;
					int windowCount = windows.Length;
					for (int i = 0; i < windowCount; i++)
					{
						global::org.eclipse.ui.IWorkbenchWindow iww = windows[i];
						// Null windows and windows that fail the isParent check are skipped. The
						// first matching window that has an active page decides the result, and
						// later windows are never examined.
						if (iww != null && global::com.daltedor.sharepoint.sidebar.SideBarViewPart.isParent(iww.getShell(), sh))
						{
							global::org.eclipse.ui.IWorkbenchPage iwp = iww.getActivePage();
							// A matching window with no active page does not end the search; the
							// loop moves on to the next window.
							if (iwp != null)
							{
								global::org.eclipse.ui.IWorkbenchPart activePart = ((global::org.eclipse.ui.IPartService) iwp).getActivePart();
								// The active part is preferred when it is a sidebar. Otherwise
								// findView is used, and it yields null when the view is not open
								// in that page.
								return activePart is global::com.daltedor.sharepoint.sidebar.SideBarViewPart ? (global::com.daltedor.sharepoint.sidebar.SideBarViewPart) activePart : (global::com.daltedor.sharepoint.sidebar.SideBarViewPart) iwp.findView(global::com.daltedor.sharepoint.sidebar.SideBarViewPart.VIEW_ID);
							}
						}
					}
				}
			}
			catch (global::System.Exception x)
			{
				global::com.daltedor.common.LogUtils.WarnMethod(global::com.daltedor.sharepoint.sidebar.SideBarViewPart.Log, "could not find workbench", new object[] { x });
				return null;
			}
			// Reached when no window matched, or when every matching window had a null active
			// page.
			return null;
		}
		
		/// <summary>
		/// Shows the card for a selection with a hook URL attached. When info is null it builds one
		/// from the profile returned by getProfileByUserName(null, false). If that profile is also
		/// null, it uses an info with empty strings and a null site. It then sets the hook URL
		/// built from hookUrlSuffix and passes the info to displayBizcard.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 204, 66, 100, 105, 191, 9, 110, 106 })]
		public virtual void displayHook(global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo info, string hookUrlSuffix)
		{
			if (info == null)
			{
				global::com.daltedor.contentlibrary.UserProfile2 userProfile = global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getProfileByUserName(null, false);
				if (userProfile != null)
				{
					info = new global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo(userProfile);
				}
				else
				{
					// The empty-string placeholder guarantees that setHookUrl and displayBizcard
					// always receive a non-null info object.
					info = new global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo("", "", "", "", (global::com.daltedor.contentlibrary.ContentSite) null);
				}
			}
			info.setHookUrl(this.getHookUrl(hookUrlSuffix));
			this.displayBizcard(info);
		}
		
		/// <summary>
		/// Re-enables the widgets first only when asked to. It then reports msg through the
		/// two-argument showError with a null exception.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 41, 97, 67, 100, 104, 107 })]
		public virtual void showError(string msg, bool enableUI)
		{
			if (enableUI)
			{
				this.enableUIWidgets(true);
			}
			this.showError((global::System.Exception) null, msg);
		}
		
		[global::IKVM.Attributes.LineNumberTable(3201)]
		public virtual global::com.daltedor.contentlibrary.ContentType[] getFolderContentTypesList()
		{
			return this._folderContentTypes;
		}
		
		[global::IKVM.Attributes.LineNumberTable(5138)]
		public virtual global::Obvaro.SDK.ISidebar getISidebarImpl()
		{
			return this._isidebarImpl;
		}

		/// <summary>
		/// Opens the favorites dialog using the current navigation base view and tag filter. The
		/// last dialog argument is true when the explorer holds more than 5000 items: 5001 gives
		/// true, 5000 gives false. Cancelling returns null and leaves the list untouched. On OK the
		/// favorite is changed according to the mode, the follow hook or the toggle link is shown,
		/// and the list is sorted again.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 45, 162, 99, 100, 136, 122, 109, 104, 111, 58, 135, 105, 131, 100, 113, 103, 143, 105, 103, 143, 105, 143, 103, 109 })]
		public virtual global::com.daltedor.sharepoint.sidebar.favorites.IFavorite addFavorite(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog.FavoriteDialogMode mode)
		{
			// fav may be null as far as logging goes. The Add, AddFromLink and ResolveMyLink paths
			// call fav.setResolved, however, so those modes require a non-null favorite.
			string favUrl = null;
			if (fav != null)
			{
				favUrl = fav.getFullUrl();
			}
			global::com.daltedor.common.LogUtils.LogMethodInfo(global::com.daltedor.sharepoint.sidebar.SideBarViewPart.Log, "addFavorite", new object[] { favUrl });
			global::com.daltedor.sharepoint.sidebar.model.INavigationData data = this.getNavigationContent().getNavigationData();
			global::com.daltedor.contentlibrary.LibraryView lv = data.getBaseView();
			global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog addToFavoritesDialog = new global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog(this, fav, lv, data.getTagsFilter(), this.getDialogsShell(), mode, this.getSharepointExplorer().getItemsCount() > 5000);
			// Any return code other than the JFace OK code, such as a cancel or a closed window,
			// ends the method here with null.
			if (addToFavoritesDialog.open() != org.eclipse.jface.window.Window.OK)
			{
				return null;
			}
			global::com.daltedor.sharepoint.sidebar.favorites.IFavorite newFav = fav;
			// Add and AddFromLink insert the favorite as a new entry and return the entry produced
			// by the list. ResolveMyLink replaces the result with the list's resolved entry. Any
			// other mode returns the original fav object unchanged.
			if (mode == global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog.FavoriteDialogMode.Add || mode == global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog.FavoriteDialogMode.AddFromLink)
			{
				fav.setResolved();
				newFav = this._favoriteList.addNewFavorite(fav);
			}
			if (mode == global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog.FavoriteDialogMode.ResolveMyLink)
			{
				fav.setResolved();
				newFav = this._favoriteList.resolveMyLink(fav);
			}
			// The dialog records whether the user chose to go on to the follow hook. That path
			// shows the hook with a null selection, so displayHook fills in the user's own
			// profile.
			if (addToFavoritesDialog.getGotoHook())
			{
				this.displayHook(null, "follow");
			}
			else
			{
				this.renderToggleFavoriteLink();
			}
			// The sort runs after every confirmed dialog, including modes that changed nothing in
			// the list.
			this._favoriteList.sort();
			return newFav;
		}
		
		/// <summary>
		/// Plain copy forwards with the third flag false. cut reaches the same three-argument copy
		/// with both flags true.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 31, 97, 67, 108 })]
		public virtual void copy(global::com.daltedor.sharepoint.view.IAccessibleItem[] items, bool forceDocumentCopy)
		{
			this.copy(items, forceDocumentCopy, false);
		}
		
		/// <summary>
		/// Builds HTML-formatted URL text through formatItemURLs(items, true) and puts it on the
		/// clipboard as the only transfer type. It then logs one CopyAddress usage entry per item.
		/// A null result from formatting returns early, so neither the clipboard nor the usage log
		/// is touched.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 20, 162, 119, 103, 106, 100, 130, 127, 1, 113, 52, 140 })]
		public virtual void copyAddress(global::com.daltedor.sharepoint.view.IAccessibleItem[] items)
		{
			global::com.daltedor.common.LogUtils.LogMethodInfo(global::com.daltedor.sharepoint.sidebar.SideBarViewPart.Log, "copyAddress", this.getItems4CopyPresentation(items));
			global::org.eclipse.swt.dnd.HTMLTransfer hTMLTransfer = global::org.eclipse.swt.dnd.HTMLTransfer.getInstance();
			string urls = this.formatItemURLs(items, true);
			if (urls == null)
			{
				return;
			}
			// The data array and the transfer array are paired by position, one object for each
			// transfer type.
			this.getClipboard().setContents(new object[] { urls }, new global::org.eclipse.swt.dnd.Transfer[] { hTMLTransfer });
			global::com.daltedor.sharepoint.view.IAccessibleItem[] copiedItems = items;
			int i = 0;
			int n = copiedItems.Length;
			while (i < n)
			{
				global::com.daltedor.sharepoint.view.IAccessibleItem item = copiedItems[i];
				// Each item is logged under its own name with a null search term. Three items
				// therefore produce three log entries.
				this.usageLogActivity(global::com.daltedor.configurations.UsageInfo.CopyAddress, item.getName(), null);
				i++;
			}
		}
		
		/// <summary>
		/// Follows the same flow as copyAddress, but formats with the four-argument
		/// formatItemURLs(items, true, true, true) and logs CopyLinkWithDocumentID for each item. A
		/// null format result again skips both the clipboard and the log.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 16, 66, 119, 108, 100, 130, 103, 127, 1, 113, 52, 140 })]
		public virtual void copyAsLinkWithDocumentID(global::com.daltedor.sharepoint.view.IAccessibleItem[] items)
		{
			global::com.daltedor.common.LogUtils.LogMethodInfo(global::com.daltedor.sharepoint.sidebar.SideBarViewPart.Log, "copyAsLinkWithDocumentID", this.getItems4CopyPresentation(items));
			string urls = this.formatItemURLs(items, true, true, true);
			if (urls == null)
			{
				return;
			}
			global::org.eclipse.swt.dnd.HTMLTransfer hTMLTransfer = global::org.eclipse.swt.dnd.HTMLTransfer.getInstance();
			this.getClipboard().setContents(new object[] { urls }, new global::org.eclipse.swt.dnd.Transfer[] { hTMLTransfer });
			global::com.daltedor.sharepoint.view.IAccessibleItem[] copiedItems = items;
			int i = 0;
			int n = copiedItems.Length;
			while (i < n)
			{
				global::com.daltedor.sharepoint.view.IAccessibleItem item = copiedItems[i];
				this.usageLogActivity(global::com.daltedor.configurations.UsageInfo.CopyLinkWithDocumentID, item.getName(), null);
				i++;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 24, 98, 108 })]
		public virtual void cut(global::com.daltedor.sharepoint.view.ViewItem[] items)
		{
			// Array covariance lets the ViewItem[] pass as IAccessibleItem[]. Cut is a copy with
			// both flags set to true.
			this.copy((global::com.daltedor.sharepoint.view.IAccessibleItem[]) items, true, true);
		}
		
		/// <summary>
		/// Reads the file providers currently on the clipboard and wraps them as upload data tagged
		/// with the CopyPaste method. It also collects any folders found on the clipboard. target
		/// is passed both as the destination and, after a cast, as the original target.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 17, 97, 67, 104, 111, 41 })]
		public virtual global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation getPasteOperation(global::com.daltedor.sharepoint.view.ViewItem target, bool suppressNavigation)
		{
			global::com.daltedor.common.DnDFileProvider[] contents = this.getClipboardContent();
			java.util.List providers = global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData.createUploadFileData(contents, target, global::Obvaro.SDK.UploadMethod.CopyPaste);
			return this.getPasteOperation(target, providers, this.getFoldersFromClipboardIfExist(), suppressNavigation, (global::com.daltedor.sharepoint.view.BaseViewItem) target);
		}
		
		/// <summary>
		/// Chooses the payload by transfer type in a fixed order: file descriptors, plain text,
		/// HTML, then the internal transfer. Returns null when no type matches.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("([Lcom/daltedor/sharepoint/view/IAccessibleItem;Lorg/eclipse/swt/dnd/TransferData;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Ljava/lang/Object;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 155, 255, 162, 99, 110, 114, 103, 111, 186, 110, 140, 110, 140, 119, 175 })]
		public virtual object getDndContents(global::com.daltedor.sharepoint.view.IAccessibleItem[] items, global::org.eclipse.swt.dnd.TransferData dataTypeData, java.util.Map cacheDndContents)
		{
			object contents = null;
			if (global::com.daltedor.common.win32.FileDescriptorTransfer.getInstance().isSupportedType(dataTypeData))
			{
				// Only the file-descriptor payload is cached, under the FileDescriptorTransfer
				// class name. Repeated requests with the same map reuse it, while the text and
				// HTML forms are rebuilt on each call. This branch requires a non-null
				// cacheDndContents map.
				contents = cacheDndContents.get(ikvm.@internal.ClassLiteral<com.daltedor.common.win32.FileDescriptorTransfer>.Value.getName());
				if (contents == null)
				{
					global::com.daltedor.common.win32.FileDescriptorTransfer.FileDescriptorDnDContent dndContent = this.createFileDescriptorDnDContents(global::com.daltedor.sharepoint.view.ViewItem.getDndClipboardItems(items, false));
					contents = dndContent;
					cacheDndContents.put(ikvm.@internal.ClassLiteral<com.daltedor.common.win32.FileDescriptorTransfer>.Value.getName(), dndContent);
				}
			}
			else
			{
				if (global::org.eclipse.swt.dnd.TextTransfer.getInstance().isSupportedType(dataTypeData))
				{
					// Plain text passes false where the HTML branch passes true, so the same URLs
					// come out in two different forms.
					contents = this.formatItemURLs(items, false);
				}
				else
				{
					if (global::org.eclipse.swt.dnd.HTMLTransfer.getInstance().isSupportedType(dataTypeData))
					{
						contents = this.formatItemURLs(items, true);
					}
					else
					{
						// The is test checks the array's runtime type, not the type of its
						// elements. An IAccessibleItem[] array that holds BaseViewItem objects
						// does not match, and the method then returns null.
						if (this.getInternalFileTransfer().isSupportedType(dataTypeData) && items is global::com.daltedor.sharepoint.view.BaseViewItem[])
						{
							contents = this.getInternalDndContents((global::com.daltedor.sharepoint.view.BaseViewItem[]) items, false);
						}
					}
				}
			}
			return contents;
		}
		
		/// <summary>
		/// Sends an activity entry to UsageLogManager together with the current location's context.
		/// The user name comes from the location site's connection info and the URL from the
		/// location's full URL. Both stay empty strings when there is no navigation content or no
		/// current location.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 154, 80, 130, 103, 103, 104, 108, 104, 114, 136, 109 })]
		public virtual void usageLogActivity(global::com.daltedor.configurations.UsageInfo message, string documentName, string searchTerm)
		{
			string userName = "";
			string objUrl = "";
			global::com.daltedor.sharepoint.sidebar.model.NavigationContent navigationContent = this.getNavigationContent();
			if (navigationContent != null && navigationContent.getCurrentLocation() != null)
			{
				global::com.daltedor.sharepoint.view.ViewItem currentLocation = navigationContent.getCurrentLocation();
				userName = ((global::com.daltedor.contentlibrary.ConnectionInfo) currentLocation.getSite().getConnectionInfo()).getUser();
				objUrl = currentLocation.getFullUrl();
			}
			global::com.daltedor.sharepoint.sidebar.logging.UsageLogManager.logActivity(message, objUrl, userName, documentName, searchTerm);
		}
		
		/// <summary>
		/// Builds the paste operation and runs it synchronously, passing waitAll through. It
		/// returns false when the run fails. After a successful run it returns true only when the
		/// operation is an upload operation whose uploads all succeeded, so any other operation
		/// type also yields false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/daltedor/sharepoint/view/ViewItem;Ljava/util/List<LObvaro/SDK/IUploadItemData;>;ZLjava/util/List<Ljava/lang/String;>;ZLcom/daltedor/sharepoint/view/BaseViewItem;)Z")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 6, 161, 70, 111, 106, 100, 99 })]
		public virtual bool paste(global::com.daltedor.sharepoint.view.ViewItem target, java.util.List list, bool waitAll, java.util.List folders, bool suppressNavigation, global::com.daltedor.sharepoint.view.BaseViewItem originalTarget)
		{
			global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation op = this.getPasteOperation(target, list, folders, suppressNavigation, originalTarget);
			if (!this.runOperationSync(op, waitAll))
			{
				return false;
			}
			return op is global::com.daltedor.sharepoint.sidebar.operations.ISidebarUploadOperation && ((global::com.daltedor.sharepoint.sidebar.operations.ISidebarUploadOperation) op).uploadAllSucceeded();
		}
		
		/// <summary>
		/// Resolves a favorite by running the operation and waiting for it. The boolean returned by
		/// runOperationSync is not checked; the result always comes from getResolvedFavorite,
		/// whatever the run reported.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 0, 162, 105, 106 })]
		public virtual global::com.daltedor.sharepoint.view.ViewItem resolveOperationSync(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite)
		{
			global::com.daltedor.sharepoint.sidebar.operations.ResolveFavoriteOperation op = new global::com.daltedor.sharepoint.sidebar.operations.ResolveFavoriteOperation(this, favorite);
			this.runOperationSync(op, true);
			return op.getResolvedFavorite();
		}
		
		/// <summary>
		/// The conditions short-circuit from left to right. The target's content node must be a
		/// Folder and the folder string must be non-empty. Outside an embedded window no further
		/// check applies; inside one, the connector must agree to upload the folder. The upload
		/// operation is only built, and the counter only incremented, once the earlier checks pass.
		/// The result is whatever start returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 248, 161, 67, 118, 117, 31, 7 })]
		public virtual bool pasteFolder(global::com.daltedor.sharepoint.view.ViewItem target, string folder, bool suppressNavigation, global::com.daltedor.sharepoint.sidebar.ISecondaryDragDropAction secondaryAction)
		{
			if (target.getContentNode() is global::com.daltedor.contentlibrary.Folder && global::com.daltedor.common.JTextUtil.notEmpty(folder) && (!com.daltedor.common.JUIUtil.EMBEDDED_WINDOW || global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().shouldUploadFolder(folder)) && ((global::com.daltedor.common.OperationBase) new global::com.daltedor.sharepoint.sidebar.operations.FolderUploadOperation(this, target, folder, suppressNavigation, this._outlookContext.incrementAndGet(), secondaryAction)).start())
			{
				return true;
			}
			return false;
		}
		
		[global::IKVM.Attributes.LineNumberTable(1035)]
		public virtual global::org.eclipse.swt.widgets.Composite getBannerPanel()
		{
			return this._bannerPanel;
		}
		
		[global::IKVM.Attributes.LineNumberTable(4859)]
		public virtual global::com.daltedor.sharepoint.sidebar.controls.SidebarStatusPanel getStatusPanel()
		{
			return this._statusPanel;
		}
		
		/// <summary>
		/// Reports whether the part counts as opened, and keeps the answer once it becomes true.
		/// Outside embedded mode the flag turns true on the first call that finds a non-null shell.
		/// In embedded mode it turns true only after the shell holds a non-null value under
		/// WINDOW_OPENED. While the flag is false, each call checks again.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 241, 130, 105, 131, 119, 100, 191, 0 })]
		public virtual bool ifPartOpened()
		{
			if (this._partOpened)
			{
				return true;
			}
			// A null shell leaves the flag unchanged, so the stored value is returned.
			org.eclipse.swt.widgets.Shell shell = this.getSite().getPage().getWorkbenchWindow().getShell();
			if (shell != null)
			{
				this._partOpened = (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW || shell.getData(global::com.daltedor.sharepoint.sidebar.SideBarViewPart.WINDOW_OPENED) != null);
			}
			return this._partOpened;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 247, 162, 106, 116 })]
		public virtual void performSort(global::com.daltedor.sharepoint.view.TableVisibleColumn col)
		{
			// A column that isSortable rejects is ignored silently; nothing is re-sorted and no
			// message is shown.
			if (this.isSortable(col))
			{
				this._model.getNavigationContent().sort(col);
			}
		}
		
		/// <summary>
		/// Only a column whose name is exactly "Type" is restricted, and the name match is
		/// case-sensitive. That column is sortable when the current content is a query result, or
		/// when JTextUtil.isFalse holds for the current library's "folder.IsFoldersOnly" property.
		/// A null column or any other name is always sortable.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 248, 66, 118, 127, 5 })]
		public virtual bool isSortable(global::com.daltedor.sharepoint.view.TableVisibleColumn col)
		{
			if (col != null && java.lang.@String.instancehelper_equals("Type", col.getName()))
			{
				return getNavigationContent().isQueryCurrent() || global::com.daltedor.common.JTextUtil.isFalse((global::com.daltedor.utils.IPropertiesBase) this.getCurrentDocumentLibrary(), "folder.IsFoldersOnly");
			}
			return true;
		}
		
		/// <summary>
		/// Returns true as soon as verification succeeds. Otherwise it hands the results to the gb
		/// runnable through JUIUtil.syncExec and returns false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 50, 130, 103, 105, 131, 237, 74 })]
		public virtual bool checkLicense()
		{
			global::com.daltedor.sharepoint.sidebar.LicenseResults licenseResults = global::com.daltedor.sharepoint.sidebar.LicenseVerification.verifyLicense();
			if (licenseResults.isSuccess())
			{
				return true;
			}
			global::com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.sharepoint.sidebar.SideBarViewPart.gb(this, licenseResults));
			return false;
		}
		
		[global::IKVM.Attributes.LineNumberTable(976)]
		public virtual global::com.daltedor.sharepoint.sidebar.ActionsManager getActionManager()
		{
			return this._actionsManager;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("([Lcom/daltedor/sharepoint/view/ViewItem;Lorg/eclipse/jface/viewers/IStructuredSelection;)Ljava/util/List<Lcom/daltedor/sharepoint/view/ICommand;>;")]
		[global::IKVM.Attributes.LineNumberTable(3948)]
		public virtual java.util.List getCommands(global::com.daltedor.sharepoint.view.ViewItem[] items, org.eclipse.jface.viewers.IStructuredSelection selection)
		{
			// The command list comes entirely from the action capability built for these items and
			// this selection.
			return this.getActionCapability(items, selection).getCommands();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 153, 162, 106 })]
		public override void setFocus()
		{
			// The workbench's focus request is forwarded to the one-argument overload with false.
			this.setFocus(false);
		}
		
		[global::IKVM.Attributes.LineNumberTable(4864)]
		public virtual global::com.daltedor.sharepoint.sidebar.extensions.JobProgressUI getProgressUIHost()
		{
			return this._progressUIHost;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 156, 233, 97, 69, 241, 75 })]
		public virtual void enableUIWidgets(bool isEnabled, bool refCount, global::com.daltedor.sharepoint.sidebar.operations.SidebarOperation op)
		{
			// All the enabling work, including the ref-count handling and the operation, happens
			// inside EnableUIWidgetsRunnable, which this method passes to JUIUtil.syncExec.
			global::com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.sharepoint.sidebar.SideBarViewPart.EnableUIWidgetsRunnable(this, isEnabled, refCount, op));
		}
		
		[global::IKVM.Attributes.LineNumberTable(3382)]
		public virtual bool isDisposed()
		{
			return this._disposed;
		}
		
		/// <summary>
		/// Builds the text shown for an error. When the error, or its cause, is a web exception,
		/// the localized error names either the site URL (if UseSiteUrlInErrors is true) or the
		/// ConnectionFailedSites text filled with the friendly name and URL. Any other error shows
		/// its own message, or InternalError when valOrDefault finds no usable message.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 155, 72, 66, 127, 0, 135, 110, 138, 159, 28, 130, 137 })]
		public virtual string getCustomErrorMessage(global::System.Exception error, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			if (global::com.daltedor.utils.ExceptionUtils.isWebException(error) || error != null && global::com.daltedor.utils.ExceptionUtils.isWebException(java.lang.Throwable.instancehelper_getCause(error)))
			{
				// "server" is the fallback name when the configuration cannot supply a URL.
				string url = "server";
				// Any exception while reading the configuration, such as one caused by a null
				// config, is swallowed. The message is still built, naming "server".
				try
				{
					if (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.UseSiteUrlInErrors.isTrue(config))
					{
						url = config.getSiteUrl();
					}
					else
					{
						url = global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.ConnectionFailedSites, new object[] { config.getFriendlyName(), config.getSiteUrl() });
					}
				}
				catch (global::System.Exception)
				{
				}
				return global::com.daltedor.common.JTextUtil.getLocalizedError(error, url);
			}
			return global::com.daltedor.common.JTextUtil.valOrDefault(java.lang.Throwable.instancehelper_getMessage(error), global::com.daltedor.sharepoint.sidebar.SideBarMessages.InternalError);
		}
		
		/// <summary>
		/// Every error goes to the publisher of the error handlers, with the documents dialog title
		/// and the requested style; the final flag is always false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 38, 98, 127, 2 })]
		public virtual void showError(global::System.Exception ex, string msg, global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle style)
		{
			global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler publisher = (global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler) this._errorHandlers.getPublisher();
			publisher.handleError(this.getDocumentsDialogTitle(), msg, style, ex, false);
		}
		
		/// <summary>
		/// Only http URLs, as decided by isHttpUrl, are handled. A deep link is tried first. If it
		/// is not taken and addSiteIfNeeded succeeds, ordinary navigation follows. Any http URL
		/// returns true, even when neither navigation ran; any other URL returns false and does
		/// nothing.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 26, 98, 119, 58 })]
		public virtual bool gotoLocation(string url)
		{
			if (global::com.daltedor.common.JFileUtil.isHttpUrl(url))
			{
				if (!this.getUserOperations().navigateToDeepLink(url) && this.addSiteIfNeeded(url))
				{
					this.getUserOperations().navigateTo(url);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Picks the site configuration for navigation. A ViewItem gets one from
		/// getOrCreateConfigurationFromContentNode on its content node. A SiteConfigViewItem
		/// supplies its own. Any other item leaves the configuration null. Only a ViewItem is
		/// passed on as the item to select; otherwise null is passed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 10, 129, 67, 115, 99, 100, 112, 105, 109 })]
		public virtual bool addConfigIfNeededAndGotoLocation(global::com.daltedor.sharepoint.view.BaseViewItem item, string url, bool openSelected)
		{
			global::com.daltedor.sharepoint.view.ViewItem vi = !(item is global::com.daltedor.sharepoint.view.ViewItem) ? null : (global::com.daltedor.sharepoint.view.ViewItem) item;
			global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config = null;
			if (vi != null)
			{
				config = this.getOrCreateConfigurationFromContentNode(vi.getContentNode());
			}
			else
			{
				if (item is global::com.daltedor.sharepoint.view.SiteConfigViewItem)
				{
					config = ((global::com.daltedor.sharepoint.view.SiteConfigViewItem) item).getConfiguration();
				}
			}
			return this.getUserOperations().navigateToUrlAndSelect(url, config, vi, openSelected);
		}
		
		[global::IKVM.Attributes.LineNumberTable(1045)]
		public virtual global::com.daltedor.sharepoint.sidebar.tabs.DrillDownTab getDrillDownTab()
		{
			return this._drillDownTab;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(2568)]
		public virtual bool addConfigIfNeededAndGotoLocation(global::com.daltedor.sharepoint.view.ViewItem item)
		{
			// The URL comes from the item's content node access URL, so the item must have a
			// content node.
			return this.addConfigIfNeededAndGotoLocation((global::com.daltedor.sharepoint.view.BaseViewItem) item, item.getContentNode().getAccessUrl());
		}
		
		[global::IKVM.Attributes.LineNumberTable(1667)]
		public virtual global::com.daltedor.common.ExtLONG getParentHandle()
		{
			return this._sidebarParentHandle;
		}
		
		/// <summary>
		/// Returns null when no main sidebar has been recorded. When active is true, the active
		/// sidebar part wins if there is one. Otherwise the recorded instance is returned while
		/// JUIUtil.notDisposed holds for it, and getFirstPart is used once it has been disposed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 194, 97, 67, 104, 131, 100, 103, 100, 163 })]
		public static global::com.daltedor.sharepoint.sidebar.SideBarViewPart getMainSidebarView(bool active)
		{
			if (global::com.daltedor.sharepoint.sidebar.SideBarViewPart._sideBarViewPart == null)
			{
				return null;
			}
			if (active)
			{
				global::com.daltedor.sharepoint.sidebar.SideBarViewPart activePart = global::com.daltedor.sharepoint.sidebar.SideBarViewPart.getActiveSideBarViewPart();
				if (activePart != null)
				{
					return activePart;
				}
			}
			return global::com.daltedor.common.JUIUtil.notDisposed((global::com.daltedor.common.Disposable) global::com.daltedor.sharepoint.sidebar.SideBarViewPart._sideBarViewPart) ? global::com.daltedor.sharepoint.sidebar.SideBarViewPart._sideBarViewPart : global::com.daltedor.sharepoint.sidebar.SideBarViewPart.getFirstPart();
		}
	}
}
