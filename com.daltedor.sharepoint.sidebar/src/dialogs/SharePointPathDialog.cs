/*
 * Shows a modal dialog in which the user picks a destination from the sidebar tree, and returns
 * that choice as a favorite. The dialog listens to the explorer: itemPopulated walks each newly
 * loaded level to expand toward the initial URL and select it, and itemSelected updates the
 * read-only path text, the OK button, the new-folder label and the resulting favorite. Labels
 * beside the path let the user add a site or create a folder under the selected folder. A created
 * folder becomes the new initial location. Closing notifies the registered DialogClosedListeners
 * before the base close, and a static hook, when set, is queued at open.
 */
using System;
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using ArrayList = java.util.ArrayList;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using IMenuManager = org.eclipse.jface.action.IMenuManager;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;
using TableVisibleColumn = com.daltedor.sharepoint.view.TableVisibleColumn;
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	
	
	public partial class SharePointPathDialog : Dialog, SharepointExplorerListener
	{
		/// <summary>
		/// Shared by every instance; when non-null at open, a queued runnable passes the dialog to
		/// its onDialogOpen.
		/// </summary>
		public static IDialogHook _hook;
		private static Logger Log;
		
		protected internal IFavorite _initialPath;
		
		/// <summary>
		/// Target the tree expands toward and selects as children load; it is compared after URL
		/// decoding and ignoring case, and PathCreateFolder replaces it with a newly created
		/// folder.
		/// </summary>
		private string _initialUrl;
		
		/// <summary>
		/// When null, itemPopulated does no auto-expansion or auto-selection at all, and
		/// isInitialSite returns false.
		/// </summary>
		private string _initialSite;
		
		/// <summary>
		/// Recomputed from the site whenever _initialSite is assigned.
		/// </summary>
		private bool _isVirtualItem;
		
		internal SidebarTreeContentProvider _treeProvider;
		
		private Text _path;
		
		protected internal Button _saveAsDefaultButton;
		
		protected internal bool _showSaveAsDefault;
		
		protected internal bool _saveAsDefault;
		
		/// <summary>
		/// Value returned by getSelectedPath; it is replaced on every single-item selection.
		/// </summary>
		protected internal IFavorite _favorite;
		
		/// <summary>
		/// Last single selected item; it is left unchanged when the selection becomes empty or
		/// multiple, and createNewFolder acts on it.
		/// </summary>
		protected internal BaseViewItem _selectedItem;
		
		/// <summary>
		/// Holds DialogClosedListener objects, called in insertion order by close.
		/// </summary>
		private ArrayList listeners;
		
		/// <summary>
		/// Stays null unless createTop builds it, so setNewFolderIconEnabled checks for null.
		/// </summary>
		private ClickableLabel _newFolderLabel;
		
		protected internal Shell _shell;
		
		/// <summary>
		/// True only while itemPopulated runs; the finally block resets it on early returns and
		/// exceptions too.
		/// </summary>
		protected internal bool _itemsPopulating;
		
		/// <summary>
		/// Alias of _treeProvider; both names reach the same field.
		/// </summary>
		protected internal SidebarTreeContentProvider _provider
		{
			get { return this._treeProvider; }
			private set { this._treeProvider = value; }
		}
		
		/// <summary>
		/// A null initSite leaves _initialSite null and _isVirtualItem false, which turns off
		/// auto-navigation in itemPopulated.
		/// </summary>
		public SharePointPathDialog(string initUrl, string initSite, Shell shell, SidebarTreeContentProvider provider, bool showSave) : 
				base(shell)
		{
			this._shell = shell;
			this._initialUrl = initUrl;
			if (initSite != null)
			{
				this._initialSite = initSite;
				this._isVirtualItem = Office365GroupsHelper.isOffice365Group(this._initialSite);
			}
			this._treeProvider = provider;
			this._showSaveAsDefault = showSave;
			this.listeners = new ArrayList();
		}
		
		/// <summary>
		/// Inserts the enterprise product name unless SupportMicrosoftTeams is true.
		/// </summary>
		protected internal virtual string getCaptionText()
		{
			return JTextUtil.format(DialogMessages.SharePointPathDialogTitle, 
				new object[] { !((BaseConfigurationElement) Office365Configuration.SupportMicrosoftTeams).isTrue() ? SideBarMessages.MSProductNameEnt : SideBarMessages.MSProductName });
		}
		
		/// <summary>
		/// Called from configureShell, so the provider holds this dialog's shell; showAddSiteDialog
		/// later reads it back through getShell.
		/// </summary>
		protected internal virtual void setProviderShell(Shell sh)
		{
			this._treeProvider.setShell(sh);
		}
		
		private void setNewFolderIconEnabled(bool enable)
		{
			if (this._newFolderLabel != null)
			{
				this._newFolderLabel.setEnabled(enable);
			}
		}
		
		/// <summary>
		/// Picks the text by runtime type in a fixed order: ViewItem breadcrumbs first, then group
		/// breadcrumbs (flagged for team items), site friendly name, favorite breadcrumbs, and
		/// otherwise the plain name. A null item clears both the text and the tooltip.
		/// </summary>
		protected internal virtual void updatePath(BaseViewItem item)
		{
			if (item == null)
			{
				this._path.setText("");
			}
			else
			{
				if (item is ViewItem)
				{
					this._path.setText(Favorite.computeBreadCrumb(NavigationContent.getBreadCrumbs(null, item as ViewItem), false));
				}
				else
				{
					if (item is Office365GroupViewItem)
					{
						this._path.setText(Office365GroupsHelper.computeOffice365GroupBreadCrumb(item.getName(), item is Office365TeamViewItem));
					}
					else
					{
						if (item is SiteConfigViewItem)
						{
							this._path.setText(((SiteConfigViewItem) item).getConfiguration().getFriendlyName());
						}
						else
						{
							if (item is FavoriteViewItem)
							{
								this._path.setText(Favorite.getBreadCrumbs(((FavoriteViewItem) item).getFavorite()));
							}
							else
							{
								this._path.setText(item.getName());
							}
						}
					}
				}
			}
			this._path.setToolTipText(item == null ? "" : item.getToolTipText());
			this._path.selectAll();
		}
		
		/// <summary>
		/// Returns false only when the folder's "folder.NoFolderCreation" property is true.
		/// </summary>
		public virtual bool hasNewFolderOption(Folder folder)
		{
			int local;
			if (((IPropertiesBase) folder).isTrue("folder.NoFolderCreation"))
				local = 0;
			else
				local = 1;
			return local != 0;
		}
		
		/// <summary>
		/// Exact match after decoding, ignoring case. For example, ".../Shared%20Documents" matches
		/// ".../shared documents". Items with an empty URL never match.
		/// </summary>
		protected internal virtual bool shouldAutoSelect(object parent, BaseViewItem item)
		{
			return JTextUtil.notEmpty(item.getFullUrl()) && string.Equals(JFileUtil.decodeUrl(item.getFullUrl()), JFileUtil.decodeUrl(this._initialUrl), StringComparison.OrdinalIgnoreCase);
		}
		
		/// <summary>
		/// True when the decoded initial URL starts with the item's URL, so the item lies on the
		/// way to the target. itemPopulated checks shouldAutoSelect first, so an equal URL selects
		/// rather than expands.
		/// </summary>
		protected internal virtual bool shouldAutoExpand(object parent, BaseViewItem item)
		{
			return JTextUtil.notEmpty(item.getFullUrl()) && WebHelpers.urlStartsWith(JFileUtil.decodeUrl(this._initialUrl), JFileUtil.decodeUrl(item.getFullUrl()));
		}
		
		/// <summary>
		/// Runs from close before base.close, so listeners get the dialog before its shell is
		/// disposed.
		/// </summary>
		internal virtual void fireClosedListener()
		{
			for (int i = 0; (i < this.listeners.size()); i++)
			{
				((DialogClosedListener) this.listeners.get(i)).dialogClosed(this);
			}
		}
		
		/// <summary>
		/// Skipped once the explorer is disposed.
		/// </summary>
		public virtual void refresh()
		{
			if (!this._explorer.isDisposed())
			{
				this._explorer.refresh();
			}
		}
		
		/// <summary>
		/// Empty; the BaseViewItem overloads forward here only when the runtime array type is
		/// ViewItem[].
		/// </summary>
		public virtual void keyPressed(ViewItem[] items, org.eclipse.swt.events.KeyEvent _event)
		{
		}
		
		public virtual void keyReleased(ViewItem[] items, org.eclipse.swt.events.KeyEvent _event)
		{
		}
		
		/// <summary>
		/// Only a selected ViewItem can get a child folder; other selections are ignored.
		/// </summary>
		private void createNewFolder()
		{
			if (this._selectedItem is ViewItem)
			{
				new PathCreateFolder(this, (ViewItem) this._selectedItem).start();
			}
		}
		
		static SharePointPathDialog()
		{
			_hook = null;
			Log = Logger.getLogger(ClassLiteral<SharePointPathDialog>.Value.getName());
		}
		
		/// <summary>
		/// The hook is queued through asyncExec rather than called directly, so it runs on a later
		/// UI turn, not before base.open starts.
		/// </summary>
		public override int open()
		{
			JUIUtil.openHelper(this);
			if (_hook != null)
			{
				JUIUtil.asyncExec(new SharePointPathDialog.DialogOpenHookRunnable(this));
			}
			return base.open();
		}
		
		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(this.getCaptionText());
			newShell.setImage(null);
			this.setProviderShell(newShell);
		}
		
		/// <summary>
		/// The configuration provider is the tree root; itemPopulated detects the root level by
		/// checking for IConfigurationProvider.
		/// </summary>
		protected internal virtual object getInput()
		{
			return ExtensionsHelper.getConfigurationProvider();
		}
		
		protected internal virtual void createBoldLabel(Composite parent, string text)
		{
			Label label = JUIUtil.setBoldFont(new Label(parent, SWT.NONE)) as Label;
			label.setText(text);
		}
		
		/// <summary>
		/// Three-column grid: the path text (width hint scaled from 300), an add-site label when
		/// sites can be added, and a new-folder label depending on the branding check.
		/// </summary>
		protected internal virtual void createTop(Composite composite)
		{
			Composite comp = new Composite(composite, SWT.NONE);
			GridLayout l = new GridLayout(3, false);
			comp.setLayout(l);
			this._path = new Text(comp, SWT.READ_ONLY | SWT.BORDER);
			GridData gd = new GridData(SWT.FILL, SWT.FILL, true, true);
			gd.widthHint = JUIUtil.scale(300);
			this._path.setLayoutData(gd);
			if (SiteHelper.canAddSite())
			{
				DisablingSupportedLabel addSiteLabel = new DisablingSupportedLabel(comp, 
					(ImageKey) (object) FabricImages.__n435892622b21f95b6c379ae2);
				addSiteLabel.addSelectionListener(new SharePointPathDialog.AddSiteSelectionListener(this, addSiteLabel));
				addSiteLabel.setToolTipText(SideBarMessages.SitesAddSite);
			}
			if (BrandingProvider.ewj.isFalse(new object[0 ]))
			{
				this._newFolderLabel = new DisablingSupportedLabel(comp, SWT.SHADOW_OUT, (ImageKey) (object) FabricImages.__n3f64397b9d9ea0c7df6870c2);
				// Stays disabled until itemSelected selects a folder that allows creation.
				this._newFolderLabel.setEnabled(false);
				this._newFolderLabel.setToolTipText(SideBarMessages.SitesNewFolder);
				this._newFolderLabel.addSelectionListener(new SharePointPathDialog.NewFolderSelectionListener(this));
			}
		}
		
		protected internal virtual void createSubTitle(Composite parent)
		{
		}
		
		/// <summary>
		/// Button 0 (OK) starts disabled; itemSelected enables it only for one destination item.
		/// </summary>
		protected internal override Control createContents(Composite parent)
		{
			Control control = base.createContents(parent);
			if (this.getButton(0) != null)
			{
				this.getButton(0).setEnabled(false);
			}
			return control;
		}
		
		public virtual void itemOpenRequested(BaseViewItem item)
		{
		}
		
		public virtual void itemSelected(java.util.Set selectedItems)
		{
			// Disabled first, so any selection that is not a qualifying folder leaves it off.
			this.setNewFolderIconEnabled(false);
			if (selectedItems == null || selectedItems.size() != 1)
			{
				if (this.getButton(0) != null)
				{
					this.getButton(0).setEnabled(false);
				}
				this.updatePath(null);
			}
			else
			{
				BaseViewItem item = (BaseViewItem) (object) selectedItems.iterator().next();
				if (this.getButton(0) != null)
				{
					// OK is enabled only if the provider accepts this item as a destination.
					this.getButton(0).setEnabled(this._treeProvider.isDestinationItem(item));
				}
				this._selectedItem = item;
				this.updatePath(item);
				ContentNode cn = null;
				if (item is ViewItem)
					cn = (item as ViewItem).getContentNode();
				if (cn is Folder)
					this.setNewFolderIconEnabled(this.hasNewFolderOption(cn as Folder));
				this._favorite = Favorite.getFavoriteFrom(item);
				// For group items, the favorite is rebuilt from a folder fetched through the
				// group's site view item. On failure the error is logged and the favorite from
				// getFavoriteFrom is kept.
				if (item is Office365GroupViewItem)
				{
					try
					{
						ISiteConfiguration siteConfig = SiteHelper.findSiteConfiguration(this._favorite.getSiteUrl());
						
						ViewItem viewItem = (ViewItem) NavigationContent.createViewItemForSite(this._favorite, siteConfig, UserProfileHelper.CacheRefreshLevel.iuf, null);
						
						this._favorite = Favorite.create(ViewItem.createViewItem((ContentNode) NavigationContent.fetchFolder(this._favorite, (ContentSite) viewItem.getContentNode(), null), siteConfig));
						
					}
					catch (Exception err)
					{
						SharePointPathDialog.Log.log(Level.SEVERE, "", err);
					}
				}
			}
		}
		
		/// <summary>
		/// Breadcrumbs when the branding check is true, otherwise the item's full URL.
		/// </summary>
		protected internal virtual string getPath(ViewItem item)
		{
			return !BrandingProvider.ewj.isTrue(new object[0 ])
				? item.getFullUrl()
				: Favorite.create(item).getBreadCrumbs();
		}
		
		public virtual void columnSelected(TableVisibleColumn col)
		{
		}
		
		public virtual IFavorite getSelectedPath()
		{
			return this._favorite;
		}
		
		public virtual bool getSaveAsDefault()
		{
			return this._saveAsDefault;
		}
		
		public virtual void showSaveAsDefault(bool save)
		{
			this._showSaveAsDefault = save;
		}
		
		public virtual BaseViewItem getSelectedItem()
		{
			return this._selectedItem;
		}
		
		public virtual void itemPopulated(object parent, object[] childElements)
		{
			this._itemsPopulating = true;
			try
			{
				if (this._initialSite == null || this._explorer.isDisposed())
				{
					return;
				}
				// At the root level the initial root location is expanded, and the method returns
				// without enabling the explorer; deeper levels are handled when their children are
				// populated. A null root location falls through to enable it.
				if (parent is IConfigurationProvider)
				{
					object rootLocation = this._treeProvider.getInitialRootLocation(false, true);
					if (rootLocation != null)
					{
						this._explorer.getViewer().setExpandedState(rootLocation, true);
						return;
					}
				}
				else
				{
					// Children are checked in order. The first one that matches is selected and
					// the loop stops. Otherwise the first one on the path is expanded, and the
					// method returns. Example: target ".../sites/a/docs", child ".../sites/a"
					// expands; at the next level ".../sites/a/docs" is selected.
					object[] array = childElements;
					for (int i = 0, length = array.Length; i < length; i++)
					{
						object child = array[i];
						if (child is BaseViewItem)
						{
							BaseViewItem item = child as BaseViewItem;
							if (this.shouldAutoSelect(parent, item))
							{
								this._explorer.getViewer().setSelection((ISelection) new StructuredSelection((object) item), true);
								this.updatePath(item);
								break;
							}
							else
							{
								if (this.shouldAutoExpand(parent, item))
								{
									this._explorer.getViewer().setExpandedState((object) item, true);
									return;
								}
							}
						}
					}
				}
				// Reached after a selection or when no child matched; the explorer is then enabled
				// and focused.
				this._explorer.setEnabled(true);
				this._explorer.setFocus();
			}
			finally
			{
				this._itemsPopulating = false;
			}
		}
		
		public virtual void addOnClosedListener(DialogClosedListener listener)
		{
			this.listeners.add(listener);
		}
		
		public override bool close()
		{
			this.fireClosedListener();
			return base.close();
		}
		
		/// <summary>
		/// A null cfg uses a default configuration and mode dts, while an existing one uses mode
		/// dtt. Only result 0 (OK) stores the configuration, with its site source set, applies
		/// browser credentials when needed, and refreshes. Failures are logged, and the dialog
		/// result is still returned.
		/// </summary>
		protected internal virtual int showAddSiteDialog(ISiteConfiguration cfg)
		{
			IConfigurationProvider configProvider = ExtensionsHelper.getConfigurationProvider();
			int result;
			if (cfg == null) result = 1; else result = 0;
			if (result != 0)
			{
				cfg = SideBarViewPart.createDefaultConfig();
			}
			ISiteConfiguration newCfg = cfg;
			AddSiteDialog dlg = new AddSiteDialog(this._treeProvider.getShell(), newCfg, result == 0 ? AddSiteDialog.Mode.dtt : AddSiteDialog.Mode.dts);
			int _result = dlg.open();
			if (_result == 0)
			{
				try
				{
					configProvider.addSiteConfiguration(newCfg.setProperty(ISiteConfiguration.Properties.SiteSource, 
						ISiteConfiguration.Source.fbw.ToString()));
					if (newCfg.isBrowserAuthentication())
					{
						SideBarViewPart.setBrowserAuthenticationCredentials(newCfg);
					}
					this.refresh();
				}
				catch (Exception e)
				{
					SharePointPathDialog.Log.log(Level.SEVERE, "failed calling runnable", e);
				}
			}
			return _result;
		}
		
		public virtual void menuAboutToShow(IMenuManager manager, ViewItem[] selectedItems)
		{
		}
		
		/// <summary>
		/// Forwards only when the runtime array is ViewItem[]; other arrays are ignored.
		/// </summary>
		public virtual void keyPressed(BaseViewItem[] items, org.eclipse.swt.events.KeyEvent _event)
		{
			if (items is ViewItem[])
			{
				this.keyPressed((ViewItem[]) (object) items, _event);
			}
		}
		
		public virtual void keyReleased(BaseViewItem[] items, org.eclipse.swt.events.KeyEvent _event)
		{
			if (items is ViewItem[])
			{
				this.keyReleased((ViewItem[]) (object) items, _event);
			}
		}
		
		public virtual bool isInitialSite()
		{
			return this._initialSite != null;
		}

		/// <summary>
		/// Reads the static _hook when it runs, not when it is queued.
		/// </summary>
		internal class DialogOpenHookRunnable : java.lang.Object, java.lang.Runnable
		{		
		internal SharePointPathDialog
_dialog;		
		internal DialogOpenHookRunnable(SharePointPathDialog sppd) 
				: base()
		{
			
			this._dialog = sppd;
		}

		
		public virtual void run()
		{
			SharePointPathDialog._hook.onDialogOpen(this._dialog);
		}
		}

		internal class AddSiteSelectionListener : SelectionAdapter
		{
		internal SharePointPathDialog
_dialog;
			
		private ClickableLabel _addSiteLabel;
		internal AddSiteSelectionListener(SharePointPathDialog sppd, ClickableLabel cl) 
				: base()
		{
			
			this._dialog = sppd;
			this._addSiteLabel = cl;
		}

		
		/// <summary>
		/// After the add-site dialog returns, canAddSite is checked again to enable or disable the
		/// label.
		/// </summary>
		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent se)
		{
			this._dialog.showAddSiteDialog(null);
			this._addSiteLabel.setEnabled(SiteHelper.canAddSite());
		}
		}

		internal class NewFolderSelectionListener : SelectionAdapter
		{
		internal SharePointPathDialog
_dialog;
		internal NewFolderSelectionListener(SharePointPathDialog sppd) 
				: base()
		{
			
			this._dialog = sppd;
		}

		
		public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
		{
			this._dialog.createNewFolder();
		}
		}

		internal partial class PathCreateFolder : CreateFolderOperation
		{
			private ViewItem _folderParentItem;
			
			internal SharePointPathDialog _dialog;
			
			/// <summary>
			/// A created folder becomes the dialog's initial site and URL. The parent's deferred
			/// children cache is cleared, the folder's view item is added, and the parent is
			/// expanded, so later population of that parent selects the new folder.
			/// </summary>
			protected internal override void onUISuccess()
			{
				base.onUISuccess();
				if (this._newFolder != null)
				{
					this._dialog._initialSite = 
						((ContentNode) ((ContentNode) this._newFolder).getSite()).getUrl();
					this._dialog._initialUrl = 
						((ContentNode) this._newFolder).getUrl();
					this._dialog._isVirtualItem = 
						Office365GroupsHelper.isOffice365Group(this._dialog._initialSite);
					this._dialog._treeProvider.clearDeferredChildrenCache(this._folderParentItem);
					this._dialog._explorer.getViewer().add(this._folderParentItem, 
						this._folderParentItem.createViewItem((ContentNode) this._newFolder));
					this._dialog._explorer.getViewer().setExpandedState(this._folderParentItem, true);
				}
			}
			
			/// <summary>
			/// Returns null, so no follow-up operation runs.
			/// </summary>
			protected internal override OperationBase onGetNextOperation()
			{
				return null;
			}

			
			/// <summary>
			/// Builds a fresh operation for the same dialog and parent item.
			/// </summary>
			protected internal override CreateFolderOperation recreate()
			{
				return new SharePointPathDialog.PathCreateFolder(this._dialog, this._folderParentItem);
			}
		}
	}
}
