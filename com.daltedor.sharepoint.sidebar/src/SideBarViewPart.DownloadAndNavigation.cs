using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.io;
using java.lang;
using java.util.logging;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.part;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : ViewPart, SidebarPluginContext, SidebarModelChangedListener, JobProgressUI.ProgressUIProvider, Disposable, org.eclipse.ui.services.IDisposable, PropertiesTabContainer.PropertiesTabListener, PropertyChangedListener, PropertiesHolderViewPart, ILicenseChanged, ISizeProvider, IUIWidgetsHandler, FocusHandler
	{
		internal partial class DownloadableFileProvider : DnDFileProvider
		{
			internal DownloadableFileProvider(SideBarViewPart view, string fileName, long fileSize, string fileType, ViewItem viewItem, IDownloadableItem item, IDownloadableItem[] items) : base(fileName, fileSize, fileType)
			{
				sideBar = view;
				this.viewItem = viewItem;
				downloadableItem = item;
				downloadableItems = items;
			}

			private ContentInputStream getDownloadStream(string path)
			{
				try
				{
					// A one-element array carries the stream out of the job, since the job cannot
					// return a value; if the job does not set it, null is returned.
					ContentInputStream[] result = new ContentInputStream[1];
					JUIUtil.execJob(new DownloadStreamJob(this, result, downloadableItems, path));
					return result[0];
				}
				catch (System.Exception ex)
				{
					SideBarViewPart.accessLog().log(Level.SEVERE, "getDownloadStream", ex);
					string message = Throwable.instancehelper_getMessage(ex);
					throw new IOException(message);
				}
			}

			public override ContentInputStream open()
			{
				return new TrackedDownloadStream(this, downloadableItem, downloadableItems);
			}

			public override long getActualFileSize()
			{
				ContentLibrary library = viewItem.getLibrary();
				// Search-result documents are resolved to their real folder before sizing; all
				// other items are refreshed in place, keeping the old item when no refreshed one
				// is returned.
				if (((IPropertiesBase)library).isTrue("library.IsSearchResultsLibrary") && downloadableItem is DocumentItem)
				{
					JUIUtil.execJob(new SearchHitFolderItemJob(this, true, downloadableItems));
				}
				else
				{
					JUIUtil.execJob(new RefreshedDownloadableJob(this, true, downloadableItems));
				}
				// The refresh job may replace downloadableItems[0], so the size is read only after it ran; for
				// example a size of -1 falls back to the configured attachment size.
				long size = downloadableItems[0].getSize();
				return (size >= 0L) ? size : ((BaseConfigurationElement)DNDConfiguration.AttachmentsFakeSize).getLong();
			}

			protected internal override void disposeInternal()
			{
			}

			internal class TrackedDownloadStream : java.lang.Object, ContentInputStream
			{
				private ContentInputStream _s;

				private long _sizeRead;

				internal DownloadableFileProvider owner;

				private IDownloadableItem[] items;

				internal TrackedDownloadStream(DownloadableFileProvider owner, IDownloadableItem item, IDownloadableItem[] items)
				{
					this.owner = owner;
					this.items = items;
					// The stream is opened at construction, so open() fails right away if the
					// download cannot start.
					_s = owner.getDownloadStream(item.getAccessUrl(false));
					_sizeRead = 0L;
				}

				public virtual void close()
				{
					_s.close();
				}

				public virtual long getPosition()
				{
					return _s.getPosition();
				}

				public virtual long getSize()
				{
					return _s.getSize();
				}

				public virtual bool hasPosition()
				{
					return _s.hasPosition();
				}

				public virtual void setPosition(long pos)
				{
					// A seek to the position already reached by reading is skipped; any other
					// target is passed to the inner stream, and the byte count follows it.
					if (_sizeRead != pos)
					{
						_s.setPosition(pos);
						_sizeRead = pos;
					}
				}

				public virtual int read(byte[] buffer, int off, int len)
				{
					int num = _s.read(buffer, off, len);
					_sizeRead += num;
					// The download is logged when a read brings the position, which a seek
					// moves too, to the item size; a zero-byte read never logs.
					if (num != 0 && _sizeRead == items[0].getSize())
					{
						owner.sideBar.usageLogActivity(UsageInfo.DocumentDownload, items[0].getName(), null);
					}
					return num;
				}
			}

			internal class DownloadStreamJob : SecondJob
			{
				internal DownloadableFileProvider owner;

				private ContentInputStream[] result;

				private IDownloadableItem[] items;

				private string path;

				internal DownloadStreamJob(DownloadableFileProvider owner, ContentInputStream[] result, IDownloadableItem[] items, string path)
				{
					this.owner = owner;
					this.result = result;
					this.items = items;
					this.path = path;
				}

				protected internal override void run()
				{
					result[0] = items[0].getOwner().getLibrary().getDownloadStream(path);
				}
			}

			internal partial class SearchHitFolderItemJob : SecondJob
			{
				internal DownloadableFileProvider _owner;

				private IDownloadableItem[] _items;

				internal SearchHitFolderItemJob(DownloadableFileProvider owner, bool noThrow, IDownloadableItem[] items) : base(noThrow)
				{
					_owner = owner;
					_items = items;
				}

				protected internal override void run()
				{
					FolderItem enterpriseSearchItemFolder = _owner.sideBar.getEnterpriseSearchItemFolder(((DocumentItem)_items[0]).getContentNode());
					if (enterpriseSearchItemFolder != null)
					{
						// The search hit is swapped for the item of the same name in its real
						// folder; if no folder is found the hit is kept.
						_items[0] = (IDownloadableItem)enterpriseSearchItemFolder.createViewItem((ContentNode)enterpriseSearchItemFolder.getFolder().getDocument(_items[0].getName()));
					}
				}
			}

			internal partial class RefreshedDownloadableJob : SecondJob
			{
				internal DownloadableFileProvider _owner;

				private IDownloadableItem[] _items;

				internal RefreshedDownloadableJob(DownloadableFileProvider owner, bool noThrow, IDownloadableItem[] items) : base(noThrow)
				{
					_owner = owner;
					_items = items;
				}

				protected internal override void run()
				{
					_items[0] = (IDownloadableItem)JTextUtil.valOrDefault((object)_items[0].getRefreshedDownloadable(), (object)_items[0]);
				}
			}
		}

		internal class NavigationContextChangedRunnable : SRunnable
		{
			internal SideBarViewPart view;

			private INavigationData navigationData;

			private NavigationContent.NavigationContextChangeReason changeReason;

			internal NavigationContextChangedRunnable(SideBarViewPart view, java.util.logging.Logger logger, INavigationData navigationData, NavigationContent.NavigationContextChangeReason changeReason) : base(logger)
			{
				this.view = view;
				this.navigationData = navigationData;
				this.changeReason = changeReason;
			}

			public override void unsafeRun()
			{
				// Navigation work stops early when the license check fails or the view is already
				// disposed.
				if (!view.checkLicense() || view.isDisposed())
				{
					return;
				}
				JUIUtil.setVisibleAndExclude((Control)SideBarViewPart.accessToolBarPanel(view), JTextUtil.isFalse((IPropertiesBase)navigationData, "IsHomeLocation"));
				ExtensionsHelper.getConfigurationProvider().checkLicense(navigationData.getSiteConfiguration(), new LicenseMessageHandler(this));
				SideBarViewPart.accessSearchControl(view).getNavigationControl().updateDocNavigationControl();
				navigationData.getSite();
				SideBarViewPart.accessSearchUI(view).navigationContextChanged(navigationData, changeReason);
				// The preview is closed on failure or when the new location has no previewable
				// content.
				if (navigationData.isNavigationFailed() || navigationData.getLocation() == null || !navigationData.getLocation().canPreview())
				{
					DocumentPreview.close(view);
				}
				if (!navigationData.isNavigationFailed())
				{
					// Only remarkable changes that reach a library or a query are logged as
					// navigation.
					if (changeReason.isRemarkable() && (navigationData.getLibrary() != null || navigationData.isQuery()))
					{
						view.usageLogActivity(UsageInfo.BaseNavigation, null, null);
					}
					SideBarViewPart.accessInitContentTypesCache(view, navigationData);
					IFavorite locationFavorite = navigationData.getLocationFavorite(true);
					// The home location stores its favorite even when that favorite is null.
					if (locationFavorite != null || navigationData.isTrue("IsHomeLocation"))
					{
						ExtensionsHelper.getConfigurationProvider().setStoredLocation(locationFavorite);
					}
					if (locationFavorite != null && JTextUtil.notEmpty(locationFavorite.getFullUrl()))
					{
						navigationData.getLocation();
						bool isKnownFavorite = SideBarViewPart.accessFavoriteList(view).contains(locationFavorite);
						// A suggestion is offered only for locations not yet among the favorites,
						// and the create dialog opens only when the user accepts it.
						if (!isKnownFavorite && SideBarViewPart.accessSuggestionManager(view).addSuggestion(navigationData, changeReason, view.getDialogsShell()))
						{
							new EditFavoriteAction.Create(view, locationFavorite).run();
						}
					}
					else if (!navigationData.isQuery())
					{
						if (!SideBarViewPart.accessIsUIEnabled(view))
						{
							SideBarViewPart.accessEnableUIWidgets(view, true);
						}
						else
						{
							SideBarViewPart.accessEnableSiteUIWidgets(view, true);
						}
						SideBarViewPart.accessSidebarToolbar(view).update(null);
					}
				}
				// This listener is told of every change, including failed navigation, after the
				// other updates.
				SideBarViewPart.accessDocumentsTab(view).navigationContextChanged(navigationData, changeReason);
			}

			internal class LicenseMessageHandler : java.lang.Object, RunnableWithArgument
			{
				internal SideBarViewPart.NavigationContextChangedRunnable owner;

				internal LicenseMessageHandler(SideBarViewPart.NavigationContextChangedRunnable owner)
				{
					this.owner = owner;
				}

				public virtual void run(object arg)
				{
					// Only string arguments are shown as a balloon message; any other argument is
					// ignored.
					if (arg is string)
					{
						owner.view.showBalloonTip(owner.view.getDocumentsDialogTitle(), (string)arg, 2);
					}
				}
			}
		}

		internal class SiteNotConfiguredRunnable : java.lang.Object, Runnable
		{
			internal SideBarViewPart view;

			private bool clearAuthentication;

			internal SiteNotConfiguredRunnable(SideBarViewPart view, bool clearAuthentication)
			{
				this.view = view;
				this.clearAuthentication = clearAuthentication;
			}

			public virtual void run()
			{
				// The reset may run after the view's control is gone, so it does nothing then.
				if (JUIUtil.isDisposedOrNull((Widget)SideBarViewPart.accessTopmostContainer(view)))
				{
					return;
				}
				SideBarViewPart.updateSiteUIWidgets(view);
				if (!SideBarViewPart.accessShouldShowOnBoarding(view) && JTextUtil.isFalse((IPropertiesBase)view.getNavigationContent(), "IsHomeLocation"))
				{
					view.getUserOperations().navigateHome();
				}
				if (clearAuthentication)
				{
					// The tab is removed and disposed before the reference is cleared, and the
					// document tab is selected first so removal does not leave the closing tab
					// selected.
					if (SideBarViewPart.accessDrillDownTab(view) != null)
					{
						view.selectDocumentTab();
						SideBarViewPart.accessTabControl(view).removeTab(SideBarViewPart.accessDrillDownTab(view));
						JUIUtil.safeDispose((Disposable)SideBarViewPart.accessDrillDownTab(view));
						SideBarViewPart.accessSetDrillDownTab(view, null);
					}
					// Authentication for the Graph resource is reset even when no tab existed.
					OAuthHelper.resetAuthentication(MicrosoftGraphServicesHelper.getGraphResource(), true);
				}
			}
		}

		internal class ReorganizeTabsRunnable : java.lang.Object, Runnable
		{
			internal SideBarViewPart view;

			internal ReorganizeTabsRunnable(SideBarViewPart view)
			{
				this.view = view;
			}

			public virtual void run()
			{
				SideBarViewPart.accessTabControl(view).reorganizeTabs();
			}
		}

		internal partial class NoItemSelectionEvent : OutlookItemSelectionEvent
		{
			internal SideBarViewPart _sidebar;

			public override UserSelectionInfoResolver[] getUserResolvers()
			{
				return null;
			}

			public override string getSelectionKey()
			{
				return null;
			}
		}

		internal class HideBusinessCardRunnable : java.lang.Object, Runnable
		{
			internal SideBarViewPart view;

			internal HideBusinessCardRunnable(SideBarViewPart view)
			{
				this.view = view;
			}

			public virtual void run()
			{
				view.hideIntegratedBusinessCard();
			}
		}

		internal partial class ActivateDialogsShellRunnable : java.lang.Object, Runnable
		{
			internal SideBarViewPart _view;

			internal ActivateDialogsShellRunnable(SideBarViewPart view)
			{
				_view = view;
			}
		}
	}
}
