using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.@internal;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.plugins.builtin;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.part;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : ViewPart, SidebarPluginContext, SidebarModelChangedListener, JobProgressUI.ProgressUIProvider, Disposable, org.eclipse.ui.services.IDisposable, PropertiesTabContainer.PropertiesTabListener, PropertyChangedListener, PropertiesHolderViewPart, ILicenseChanged, ISizeProvider, IUIWidgetsHandler, FocusHandler
	{
		/// <summary>
		/// Builds one entry per item, each ending with a line break; HTML mode adds an optional
		/// web-viewer link after each entry. Items with an empty address are skipped, yet all items
		/// still count toward the links-generated usage counter.
		/// </summary>
		public virtual string formatItemURLs(IAccessibleItem[] items, bool bHtml, bool bUseDocumentID, bool copyOnlineAddress)
		{
			StringBuffer stringBuffer = new StringBuffer();
			LibraryView currentLibraryView = this.getNavigationContent().getCurrentLibraryView();
			string nameFields = "";
			// With document IDs the display-name source is the fixed field from the map; otherwise
			// it is the configured replacement list, which may name several fields separated by
			// ";".
			if (bUseDocumentID)
			{
				nameFields = FieldMap.Map(16);
			}
			else
			{
				nameFields = DNDConfiguration.ItemLinkNameReplacement.getValue();
			}
			java.util.List collectionList = null;
			// Field lookup happens once for the whole batch and only for HTML output, since plain
			// links never show a display name.
			if (bHtml && this.getCurrentDocumentLibrary() != null && JTextUtil.notEmpty(nameFields))
			{
				collectionList = SideBarViewPart.findFieldsByDisplayName(this.getCurrentDocumentLibrary(), JTextUtil.splitAndTrim(nameFields, ";"));
			}
			IAccessibleItem[] array = items;
			for (int i = 0; i < array.Length; i++)
			{
				IAccessibleItem accessibleItem = array[i];
				int offline = ViewItem.ItemsAreOffline(new IAccessibleItem[]
				{
					accessibleItem
				}) ? 1 : 0;
				// Offline items have no server address, so a local path is used instead; the last
				// flag picks the online form of that path when copying online addresses.
				string url = (offline == 0) ? accessibleItem.getAccessUrl(true) : ViewItem.getOfflineItemPath(accessibleItem, copyOnlineAddress);
				// Library and folder items are swapped for the current view's address so the link
				// opens with that view, but not in personal views, not for offline items, and not
				// for document sets when document IDs are preferred.
				if ((accessibleItem is LibraryItem || accessibleItem is FolderItem) && currentLibraryView != null && offline == 0 && JTextUtil.isFalse(currentLibraryView, "library.view.IsPersonalView") && (!(accessibleItem is DocumentSetItem) || !com.daltedor.configurations.UploadConfiguration.PreferDocumentIDs.isTrue()) && ViewConfiguration.DragAndDropFolderWithViews.isTrue())
				{
					url = currentLibraryView.getAccessUrl((Folder)((ViewItem)accessibleItem).getContentNode());
				}
				if (!JTextUtil.IsNullOrEmpty(url))
				{
					if (bHtml)
					{
						string link = (!(accessibleItem is DocumentItem)) ? "" : this.getOpenInOWALink(((DocumentItem)accessibleItem).getDocument());
						string linkText = accessibleItem.getName();
						// The first listed field with a non-empty value wins; if none has a value,
						// the item name stays as the link text.
						if (collectionList != null && accessibleItem is ViewItem)
						{
							Iterator iterator = collectionList.iterator();
							while (iterator.hasNext())
							{
								FieldDefinition name = (FieldDefinition)iterator.next();
								string valueForField = ((ViewItem)accessibleItem).getValueForField(name.getName(), true);
								if (JTextUtil.notEmpty(valueForField))
								{
									linkText = valueForField;
									break;
								}
							}
						}
						stringBuffer.append(new StringBuilder().append(JTextUtil.buildHtmlLink(url, linkText, true)).append("&nbsp;").toString());
						// The web-viewer link is empty for anything that is not a document or when
						// its conditions fail, so no bracketed part is written then.
						if (JTextUtil.notEmpty(link))
						{
							stringBuffer.append("(");
							stringBuffer.append(JTextUtil.buildHtmlLink(link, SideBarMessages.CopyLink_OpenInOWA, true));
							stringBuffer.append(")&nbsp;&nbsp;&nbsp;");
						}
					}
					else
					{
						stringBuffer.append(url);
					}
					stringBuffer.append(JTextUtil.NewLine);
				}
			}
			if (items != null && items.Length > 0)
			{
				UsageConfiguration.IncrementMultiple(UsageInfo.LinksGenerated, (long)items.Length);
			}
			return stringBuffer.toString();
		}

		public virtual InternalDnDData[] getInternalDataFromClipboard()
		{
			if (this.hasInternalClipboardContent())
			{
				return (InternalDnDData[])this.getClipboard().getContents(this.getInternalFileTransfer());
			}
			return null;
		}

		public virtual bool hasInternalClipboardContent()
		{
			string[] availableTypeNames = this.getClipboard().getAvailableTypeNames();
			InternalFileTransfer internalFileTransfer = this.getInternalFileTransfer();
			// A missing transfer type means nothing can match, so the loop ends at once and the
			// result is false.
			for (int i = 0; (object)internalFileTransfer != null && i < availableTypeNames.Length; i++)
			{
				if (internalFileTransfer.isSupportedType(availableTypeNames[i]))
				{
					return true;
				}
			}
			return false;
		}

		private string getRelPathForItem(ViewItem owner, Set setPaths)
		{
			// Paths are relative to the tree root stored on the item; without that root the result
			// is empty. For a document the parent folder is used, so the path names its containing
			// folder.
			ViewItem viewItem = (ViewItem)owner.getData("TreeRoot");
			if (viewItem != null)
			{
				ContentNode contentNode = (!(owner is FolderItem)) ? owner.getContentNode().getParent() : owner.getContentNode();
				return ViewItem.getRelPathForNodes(viewItem.getContentNode(), contentNode, setPaths);
			}
			return "";
		}

		/// <summary>
		/// Joins with exactly one slash at the seam, e.g. "a/" + "/b" and "a" + "b" both give
		/// "a/b". Leading or trailing slashes at the outer ends are kept.
		/// </summary>
		private string concatPath(string text, string text2)
		{
			if (text2.StartsWith("/"))
			{
				text2 = text2.Substring(1);
			}
			if (text.EndsWith("/"))
			{
				return text + text2;
			}
			return text + "/" + text2;
		}

		/// <summary>
		/// Matches each requested name against either the internal name or the display name, both
		/// without regard to case. Results follow the order of the requested names, and a field
		/// matched by several names is added more than once.
		/// </summary>
		private static java.util.List findFieldsByDisplayName(ContentLibrary library, params string[] fieldNames)
		{
			ArrayList collectionList = new ArrayList();
			foreach (string str in fieldNames)
			{
				FieldDefinition[] fieldsDefinition = library.getFieldsDefinition();
				for (int j = 0; j < fieldsDefinition.Length; j++)
				{
					FieldDefinition fieldDefinition = fieldsDefinition[j];
					if (string.Equals(str, fieldDefinition.getName(), StringComparison.OrdinalIgnoreCase) || Utils.compareStrings(fieldDefinition.getDisplayName(), str, true) == 0)
					{
						collectionList.add(fieldDefinition);
					}
				}
			}
			return collectionList;
		}

		public virtual string getOpenInOWALink(Document docItem)
		{
			docItem.getAccessUrl(false, true);
			ISiteConfiguration config = SiteHelper.findSiteConfiguration(docItem.getAccessUrl(false, false));
			return (!this.shouldGenerateOWALink(config, docItem)) ? "" : WebAppsOpenDocumentHandler.getOpenUrl(new DocumentItem(docItem, config), ((ContentNode)docItem).getAccessUrl(), ((ContentNode)docItem).getSite().getSiteUrl(((ContentNode)docItem).getAccessUrl()));
		}

		private bool shouldGenerateOWALink(ISiteConfiguration config, Document document)
		{
			// All conditions must hold: a known site, enterprise content shown, the setting
			// enabled, a web-viewer handler for the file's type, an extended social server, and
			// the site flag for opening in the web viewer.
			return config != null && JUIUtil.showEnterpriseContent() && this.generateOWALinkEnabled() && SideBarViewPart.supportsExecuter(document.getIcon(), ShellExecuter.WebApps) && config.getIsExtendedSocialServer() && ((PropertyBag)SiteHelper.getFactory(config)).isTrue("config.site.OpenInWebSupported");
		}

		private bool generateOWALinkEnabled()
		{
			return JTextUtil.isTrue(DNDConfiguration.GenerateOWALinks);
		}

		public static bool supportsExecuter(string fileExtension, ShellExecuter executer)
		{
			return SideBarViewPart.getExecuterForExtension(fileExtension, executer, false) != null;
		}

		private ActionCapability getActionCapability(ViewItem[] items, IStructuredSelection selection)
		{
			return new ActionCapability(this, items, selection);
		}

		public virtual void openApplicationPage(Document doc)
		{
			if (this.canOpenApplicationPage(new ViewItem[]
			{
				ViewItem.createViewItem((ContentNode)doc, SiteHelper.findSiteConfiguration(((ContentNode)((ContentNode)doc).getSite()).getUrl(), IConfigurationProvider.PersistentSites))
			}))
			{
				string applicationPageFullUrl = this.getApplicationPageFullUrl(doc);
				if (JTextUtil.notEmpty(applicationPageFullUrl))
				{
					this.browseTo(applicationPageFullUrl, ((ContentNode)doc).getName());
				}
			}
		}

		public virtual string getApplicationPageFullUrl(Document item)
		{
			// A site-level default page takes precedence; the global default is used only when the
			// site has none or no site configuration is found.
			ISiteConfiguration isiteConfiguration = SiteHelper.findSiteConfiguration(((ContentNode)((ContentNode)item).getSite()).getUrl(), IConfigurationProvider.PersistentSites);
			string page = JTextUtil.valOrDefault((isiteConfiguration != null) ? isiteConfiguration.getDefaultApplicationPage() : "", com.daltedor.configurations.GlobalSitesConfiguration.DefaultApplicationPage.getValue());
			if (JTextUtil.notEmpty(page))
			{
				string pageUrl = JTextUtil.formatUrl(page, this.generateUrlParams(item));
				return JTextUtil.format("{0}/{1}", new object[]
				{
					JFileUtil.removeTrailingSlash(((ContentNode)((ContentNode)item).getSite()).getUrl()),
					pageUrl
				});
			}
			return page;
		}

		private Map generateUrlParams(Document item)
		{
			HashMap hashMap = new HashMap();
			hashMap.put(SideBarViewPart.ITEM_ID, ((ContentNode)item).getId());
			hashMap.put(SideBarViewPart.ITEM_URL, ((ContentNode)item).getAccessUrl());
			return hashMap;
		}

		public virtual void showBalloonTip(string caption, string errorMessage, int swtIcon, int delayToHide)
		{
			this.showBalloonTip(caption, errorMessage, swtIcon, delayToHide, 0, 0);
		}

		public virtual void showBalloonTip(string caption, string errorMessage, int swtIcon, int delayToHide, int xoffset, int yoffset)
		{
			if (JUIUtil.notDisposed(this._wrap))
			{
				// The tip is anchored at the bottom-left corner of the wrapper control, shifted by
				// the given offsets, and converted to screen coordinates.
				JUIUtil.showBalloonTip(((Control)this._wrap).getShell(), ((Control)this._wrap).toDisplay(new Point(0 + xoffset, ((Control)this._wrap).getSize().y + yoffset)), caption, errorMessage, swtIcon, delayToHide);
			}
			else
			{
				SideBarViewPart.Log.log(Level.SEVERE, "showBalloonTip FAILED: Selected tab control is null or disposed");
			}
		}

		private void initContentTypesCache(INavigationData newCtx)
		{
			// New offers the library's folder types and those that make a new document (none outside a library).
			initContentTypes();
			if (!newCtx.isNavigationFailed())
			{
				ContentLibrary library = newCtx.getLibrary();
				if (library != null)
				{
					ContentType[] types = library.getContentTypes((ContentTaskProgress)null);
					_folderContentTypes = System.Array.FindAll(types, type => type.isFolder());
					_newItemContentTypes = System.Array.FindAll(types, type => type.isNewDocument());
				}
			}
		}

		private bool siteIsNotConfigured()
		{
			ISiteConfiguration[] siteConfigurations = this._model.getSiteConfigurations();
			// Counts as not configured when sites cannot be configured, when there are no sites,
			// or when the only site is the offline one.
			if (!BrandingProvider.SitesConfigurable.isFalse(new object[0]) && !JColl.isNullOrEmpty(siteConfigurations))
			{
				if (siteConfigurations.Length != 1 || !siteConfigurations[0].Equals(ExtensionsHelper.getConfigurationProvider().getOfflineSiteConfig()))
				{
					return false;
				}
			}
			return true;
		}

		private void openPropsOrSelect(ViewItem[] viewItems)
		{
			if (JUIUtil.isDisposedOrNull(this._sharepointTableExplorer) || JUIUtil.isDisposedOrNull(this.getSharepointExplorer().getTree()))
			{
				return;
			}
			SideBarViewPart.Log.fine("selectDocsOpenPropsIfNeeded - before select");
			if (viewItems.Length != 0)
			{
				this.getSharepointExplorer().select(viewItems, false);
			}
		}

		public virtual void itemChanged(PropertyChangedEvent @event)
		{
			java.util.List viewItemChanges = @event.getViewItemChanges();
			if (viewItemChanges.size() > 0)
			{
				ViewItem[] changedItems = new ViewItem[viewItemChanges.size()];
				for (int i = 0; i < viewItemChanges.size(); i++)
				{
					changedItems[i] = ((PropertyChangedEvent.ViewItemChange)viewItemChanges.get(i)).viewItem;
				}
				new ItemsRefreshOperation(this, changedItems).start();
			}
		}

		public virtual void itemError(PropertyChangedEvent @event)
		{
			// An item error triggers a full refresh instead of refreshing only the affected items.
			RefreshOperation.prepare();
			new RefreshOperation(this, RefreshLevel.SchemaRefresh).start();
		}

		public virtual void uploadNavigationFinished(BaseViewItem target, ViewItem[] uploadedItems, ViewItem[] editedItems, SideBarViewPart.UploadMode uploadMode, bool navigationDone, bool refreshItems)
		{
			if (SideBarViewPart.Log.isLoggable(Level.FINE))
			{
				this.logUploadNavigationFinished(uploadedItems, editedItems, uploadMode, navigationDone);
			}
			// Nothing happens after disposal or when no items were uploaded; only the FINE-level
			// log still runs.
			if (this.isDisposed() || JColl.isNullOrEmpty(uploadedItems))
			{
				return;
			}
			if (SideBarViewPart.UploadMode.Reselect == uploadMode)
			{
				this._sharepointTableExplorer.reselect(uploadedItems);
			}
			else
			{
				this.startUploadContext(ViewItem.toContentNodes(uploadedItems));
				if (SideBarViewPart.UploadMode.Silent != uploadMode)
				{
					// Starts as true so the upload selection below still runs when no properties
					// form is opened.
					int formStarted = 1;
					int canEdit = EditPropertiesAction.canFormEditProperties(editedItems, true, false) ? 1 : 0;
					if (canEdit != 0)
					{
						SideBarViewPart.Log.fine("Openning properties form for edit");
						if (refreshItems)
						{
							formStarted = (new OpenItemFullPropertiesOperation(this, PropertiesTabContainer.PropertiesMode.PropertiesDocUpload, editedItems).start() ? 1 : 0);
						}
						else
						{
							formStarted = (this.openPropertiesForm(PropertiesTabContainer.PropertiesMode.PropertiesDocUpload, editedItems, new object[]
							{
								uploadMode
							}) ? 1 : 0);
						}
					}
					// The upload tooltip is shown only when no properties form opened, navigation
					// was not done, and none of the items are mailbox items.
					if (DNDConfiguration.ShowTooltipOnUpload.isTrue() && canEdit == 0 && !navigationDone && ViewItem.isFalseForItems(uploadedItems, "document.IsMailBoxItem"))
					{
						string targetName = JFileUtil.shortenFileName(target.getName());
						string message = "";
						if (uploadedItems.Length == 1)
						{
							string fileName = JFileUtil.shortenFileName(uploadedItems[0].getName());
							message = JTextUtil.format(SideBarMessages.UploadToLocationTooltipMessage, new object[]
							{
								fileName,
								targetName
							});
						}
						else
						{
							message = JTextUtil.format(SideBarMessages.UploadToLocationTooltipMessageMulti, new object[]
							{
								Integer.valueOf(uploadedItems.Length),
								targetName
							});
						}
						SidebarMessageUtil.showToolbarMessage(this, message, 5000, FabricColors.YellowHighlight);
					}
					// Uploaded items are selected only after navigation finished and a properties
					// form, if one was opened, started successfully.
					if (formStarted != 0 && navigationDone)
					{
						this.getSharepointExplorer().select(uploadedItems, false);
					}
					((SidebarUploadListener)this._uploadFinishListener.getPublisher()).onUploadFinished(this, uploadedItems, canEdit != 0 && formStarted != 0);
				}
			}
		}
	}
}
