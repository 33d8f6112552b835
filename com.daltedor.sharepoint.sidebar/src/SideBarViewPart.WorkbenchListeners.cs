using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.messages;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using java.lang;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.jface.action;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.keys;
using org.eclipse.ui.part;

namespace com.daltedor.sharepoint.sidebar
{
	// Class com.daltedor.sharepoint.sidebar.SideBarViewPart
    public partial class SideBarViewPart : ViewPart, SidebarPluginContext, SidebarModelChangedListener, JobProgressUI.ProgressUIProvider, Disposable, org.eclipse.ui.services.IDisposable, PropertiesTabContainer.PropertiesTabListener, PropertyChangedListener, PropertiesHolderViewPart, ILicenseChanged, ISizeProvider, IUIWidgetsHandler, FocusHandler
    {
        internal partial class ActivateDialogsShellRunnable : java.lang.Object, Runnable
        {
            public virtual void run()
            {
                // Without a dialogs shell there is nothing to bring forward, so the request is
                // dropped.
                Shell dialogsShell = this._view.getDialogsShell();
                if (dialogsShell == null)
                {
                    return;
                }
                // The shell is made visible before it is activated, and only then restored from
                // minimized, so it comes forward in that order.
                dialogsShell.setVisible(true);
                dialogsShell.setActive();
                // The explorer can be disposed while the shell still exists, and setFocus on a
                // disposed widget would fail.
                if (!this._view.getSharepointExplorer().isDisposed())
                {
                    this._view.getSharepointExplorer().setFocus();
                }
                dialogsShell.setMinimized(false);
            }
        }

        internal class OfflineSyncInfoRunnable : object, Runnable
        {
            internal SideBarViewPart sideBar;
            
            internal OfflineSyncInfoRunnable(SideBarViewPart sideBar, string favoriteName)
            {
                this.sideBar = sideBar;
                this.favoriteName = favoriteName;
            }
            
            public virtual void run()
            {
                JUIUtil.openInformationMessageBox(DialogMessages.OfflineSyncMsgBoxTitle, JTextUtil.format(DialogMessages.OfflineSyncMsgBoxMessageForced, new object[]
                {
                    this.favoriteName
                }), this.sideBar.getDialogsShell());
            }
            
            private string favoriteName;
        }
        
        internal class OfflineSyncQuestionRunnable : object, Runnable
        {
            /// <summary>
            /// result acts as an out parameter because run cannot return a value. It must have at
            /// least one element, and the caller reads result[0] after run has finished.
            /// </summary>
            internal OfflineSyncQuestionRunnable(SideBarViewPart sideBar, int[] result, string favoriteName)
            {
                this.sideBar = sideBar;
                this.result = result;
                this.favoriteName = favoriteName;
            }
            
            public virtual void run()
            {
                this.result[0] = JUIUtil.openQuestionMessageBox(DialogMessages.OfflineSyncMsgBoxTitle, JTextUtil.format(DialogMessages.OfflineSyncMsgBoxMessageMakeChoice, new object[]
                {
                    this.favoriteName
                }), this.sideBar.getDialogsShell());
            }
            
            internal SideBarViewPart sideBar;
            
            private int[] result;
            
            private string favoriteName;
        }

        internal class ContentLinksChangeListener : object, ISettingsEnumChange
        {
            internal ContentLinksChangeListener(SideBarViewPart sideBar)
            {
                this.sideBar = sideBar;
            }
            
            public virtual void changed(ISettingsEnum value)
            {
                // Only this one content-links setting triggers a navigation refresh. Every other
                // value is ignored.
                if (value == ContentLinksConfiguration.ContentLinksFlag)
                {
                    this.sideBar.getNavigationContent().refresh(RefreshLevel.ConfigurationChange, value, false, new NullProgressMonitor());
                }
            }
            
            internal SideBarViewPart sideBar;
        }

        internal class OfflineSuggestionRunnable : object, Runnable
        {
            internal OfflineSuggestionRunnable(SideBarViewPart sideBar, ViewItem viewItem, IFavorite favorite)
            {
                this.sideBar = sideBar;
                this.viewItem = viewItem;
                this.favorite = favorite;
            }

            public virtual void run()
            {
                // The favorite editor opens only when the offline suggestion was accepted. A
                // declined suggestion leaves the favorite untouched.
                if (this.sideBar.getSuggestionManager().addOfflineSuggestion(this.viewItem, this.sideBar.getDialogsShell()))
                {
                    // ClassInit() is called before a Create action is built and run.
                    EditFavoriteAction.Create.ClassInit();
                    new EditFavoriteAction.Create(this.sideBar, this.favorite, true).run();
                }
            }
            
            internal SideBarViewPart sideBar;
            
            private ViewItem viewItem;
            
            private IFavorite favorite;
        }

        internal class DrillDownTabRunnable : SRunnable
        {
            internal DrillDownTabRunnable(SideBarViewPart sideBar, bool visible)
            {
                this.sideBar = sideBar;
                this.visible = visible;
            }
            
            public override void unsafeRun()
            {
                // When channel drag-and-drop to team mailboxes is on, the browser host tab is
                // created or updated and the method ends. Otherwise the tab is removed and its
                // stored reference is cleared, so a later call starts from nothing.
                if (Office365TeamChannelViewItem.isChannelDnDToTeamMailboxEnabled())
                {
                    this.sideBar.createBrowserHostTab(this.visible, SideBarMessages_DoNotTranslate.DrillDownTabName);
                    return;
                }
                this.sideBar.removeTab(SideBarViewPart.accessDrillDownTab(this.sideBar));
                SideBarViewPart.accessSetDrillDownTab(this.sideBar, null);
            }
            
            internal SideBarViewPart sideBar;
            
            private bool visible;
        }

        internal class SelectTabOnApprovalRunnable : object, Runnable
        {
            internal SelectTabOnApprovalRunnable(SideBarViewPart sideBar, ISidebarTab tab, bool activate)
            {
                this.sideBar = sideBar;
                this.tab = tab;
                this.activate = activate;
            }

            public virtual void run()
            {
                // A null tab or a tab that is already selected needs no work.
                if (this.tab != null && !SideBarViewPart.accessTabControl(this.sideBar).isSelected(this.tab))
                {
                    // Every tab except the one returned by accessDocumentsSidebarTab must be approved through
                    // onOperationStart(512) first. A refusal leaves the current selection as it
                    // is.
                    if ((object)this.tab != (object)SideBarViewPart.accessDocumentsSidebarTab(this.sideBar) && !SideBarViewPart.accessModel(this.sideBar).onOperationStart(512))
                    {
                        return;
                    }
                    SideBarViewPart.accessTabControl(this.sideBar).selectTab(this.tab, this.activate);
                }
            }
            
            internal SideBarViewPart sideBar;
            
            private ISidebarTab tab;
            
            private bool activate;
        }

        internal class KeyFilterPartListener : object, IPartListener
        {
            internal KeyFilterPartListener(SideBarViewPart sideBar, IWorkbench workbench)
            {
                this.sideBar = sideBar;
                this.workbench = workbench;
            }
            
            public virtual void partOpened(IWorkbenchPart part)
            {
            }

            public virtual void partBroughtToTop(IWorkbenchPart part)
            {
            }

            public virtual void partActivated(IWorkbenchPart part)
            {
                // Workbench key bindings are turned off while the sidebar is the active part, so
                // keystrokes reach its own widgets. They are turned back on when it is
                // deactivated. A standalone window is left alone in both cases.
                if (!JUIUtil.STANDALONE_WINDOW && part == this.sideBar)
                {
                    IBindingService bindingService = (IBindingService)this.workbench.getService(ClassLiteral<IBindingService>.Value);
                    bindingService.setKeyFilterEnabled(false);
                }
            }

            public virtual void partDeactivated(IWorkbenchPart part)
            {
                if (!JUIUtil.STANDALONE_WINDOW && part == this.sideBar)
                {
                    IBindingService bindingService = (IBindingService)this.workbench.getService(ClassLiteral<IBindingService>.Value);
                    bindingService.setKeyFilterEnabled(true);
                }
            }
            
            public virtual void partClosed(IWorkbenchPart part)
            {
                // Every part that closes, not only this view, is passed on to the plugin chain.
                ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().partClosed(part);
            }
            
            internal SideBarViewPart sideBar;
            
            private IWorkbench workbench;
        }

        internal class ShutdownListener : object, IWorkbenchListener
        {
            internal ShutdownListener(SideBarViewPart sideBar)
            {
                this.sideBar = sideBar;
            }
            
            public virtual void postShutdown(IWorkbench workbench)
            {
                // The listener removes itself once shutdown has completed, so a workbench that is
                // used again does not call back into a finished view.
                workbench.removeWorkbenchListener(this);
            }
            
            public virtual bool preShutdown(IWorkbench workbench, bool forced)
            {
                // The preview is closed before any check, so it is closed even when shutdown is
                // then vetoed.
                DocumentPreview.close(this.sideBar);
                // An embedded window always allows shutdown without asking about running
                // operations.
                if (JUIUtil.EMBEDDED_WINDOW)
                {
                    return true;
                }
                // onOperationStart(16) can veto shutdown. savePreferenceStore runs only when shutdown goes ahead.
                int canShutdown = SideBarViewPart.accessModel(this.sideBar).onOperationStart(16) ? 1 : 0;
                if (canShutdown != 0)
                {
                    SideBarViewPart.savePreferenceStore();
                }
                return canShutdown != 0;
            }

            internal SideBarViewPart sideBar;
        }

        internal class PartListenersDisposeListener : object, DisposeListener
        {
            internal PartListenersDisposeListener(SideBarViewPart sideBar, IPartListener partListener, IWorkbench workbench, IWorkbenchListener workbenchListener)
            {
                this.sideBar = sideBar;
                this.partListener = partListener;
                this.workbench = workbench;
                this.workbenchListener = workbenchListener;
            }

            /// <summary>
            /// Both listeners are removed when the widget is disposed, so neither outlives this
            /// view or calls back into it.
            /// </summary>
            public virtual void widgetDisposed(DisposeEvent e)
            {
                this.sideBar.getSite().getPage().removePartListener(this.partListener);
                this.workbench.removeWorkbenchListener(this.workbenchListener);
            }
            
            internal SideBarViewPart sideBar;
            
            private IPartListener partListener;
            
            private IWorkbench workbench;
            
            private IWorkbenchListener workbenchListener;
        }

        internal class AddSharepointOnlineJob : SecondJob
        {
            protected internal override void run()
            {
                // This passes an empty name and -1 to addSharepointOnline.
                addSharepointOnline("", new ExtLONG(-1L));
            }
        }

        public abstract class ActionsProviderMenuListener : SidebarMenuListener
        {
            public ActionsProviderMenuListener(SideBarViewPart sideBar) : base(sideBar)
            {
                this.sideBar = sideBar;
            }
            
            /// <summary>
            /// A new actions provider is built on every call, both here and in setupActiveMenu.
            /// validate reports whether that provider yields any action at all.
            /// </summary>
            protected internal override bool validate()
            {
                return JColl.hasElements(this.createActionsProvider().provideActions());
            }

            protected internal sealed override void setupActiveMenu(IMenuManager manager)
            {
                DropMenuSingleButtonActionBase.initMenuManager(manager, this.createActionsProvider());
            }
            
            protected internal abstract DropMenuSingleButtonActionBase.IActionsProvider createActionsProvider();
            
            internal SideBarViewPart sideBar;
        }

        public class AuthenticationDialogHandler : object, JDirectMessage.DirectMessageListener
        {
            /// <summary>
            /// The handler registers itself under the same key in the view's properties and in the
            /// application listener's properties, so it can be looked up from either one.
            /// </summary>
            public AuthenticationDialogHandler(SideBarViewPart sideBar)
            {
                this.sideBar = sideBar;
                sideBar.getProperties().setProperty("AuthenticationDialogHandler", this);
                SideBarViewPart.getApplicationListener().getProperties().setProperty("AuthenticationDialogHandler", this);
            }

            /// <summary>
            /// Both command names are checked independently of each other. StorePostData expects
            /// commandArgs to hold the site id, user name and password at indexes 0 to 2.
            /// </summary>
            public virtual void command(string commandName, string[] commandArgs)
            {
                if ("StorePostData".Equals(commandName))
                {
                    string siteId = commandArgs[0];
                    string userName = commandArgs[1];
                    string password = commandArgs[2];

                    try
                    {
                        ISiteConfiguration siteConfigurationByID = SitesConfiguration.getSiteConfigurationByID(siteId);
                        // Credentials are applied to the site configuration only when the site id
                        // is known. They are cached either way.
                        if (siteConfigurationByID != null)
                        {
                            SideBarViewPart.accessSetSiteCredentials(siteConfigurationByID, userName, password);
                        }
                        // The credential cache is keyed by site id, and access to it is serialized
                        // on the accessBrowserAuthCredentialsLock() lock. A repeated id replaces the earlier user name and
                        // password pair.
                        lock (SideBarViewPart.accessBrowserAuthCredentialsLock())
                        {
                            SideBarViewPart.accessBrowserAuthCredentials().put(siteId, new string[]
                            {
                                userName,
                                password
                            });
                        }
                    }
                    catch (System.Exception ex)
                    {
                        SideBarViewPart.accessLog().log(Level.SEVERE, "StorePostData: failed setting user credentials", ex);
                    }
                }
                // After OAuth completes, the object from accessCollageTab is refreshed, but only when it is
                // present.
                if ("OAuthDone".Equals(commandName) && SideBarViewPart.accessCollageTab(this.sideBar) != null)
                {
                    SideBarViewPart.accessCollageTab(this.sideBar).refresh();
                }
            }
            
			internal SideBarViewPart sideBar;
        }

        public class ContentTypesMenuListener : SideBarViewPart.ActionsProviderMenuListener
        {
            public ContentTypesMenuListener(SideBarViewPart sideBar) : base(sideBar)
            {
                this.sideBarPart = sideBar;
            }

            protected internal override DropMenuSingleButtonActionBase.IActionsProvider createActionsProvider()
            {
                return this.sideBarPart.getNewItemsActionsProvider();
            }
            
            internal SideBarViewPart sideBarPart;
        }

        public partial class DocumentPreviewHandler : java.lang.Object, SendCommandOperation.Listener
        {
            /// <summary>
            /// The handler registers itself in both property stores under one key, the same way the
            /// authentication handler does.
            /// </summary>
            public DocumentPreviewHandler(SideBarViewPart sideBar)
            {
                this._sideBar = sideBar;
                sideBar.getProperties().setProperty("DocumentPreviewHandler", this);
                SideBarViewPart.getApplicationListener().getProperties().setProperty("DocumentPreviewHandler", this);
            }

            public virtual void dispose()
            {
                // dispose only drops the reference to the previewed item. The handler stays
                // registered in both property stores.
                this._item = null;
            }

            internal static SideBarViewPart accessSideBar(SideBarViewPart.DocumentPreviewHandler handler)
            {
                return handler._sideBar;
            }

            internal static DocumentItem accessItem(SideBarViewPart.DocumentPreviewHandler handler)
            {
                return handler._item;
            }
            
            private DocumentItem _item;
            
            internal SideBarViewPart _sideBar;
        }
    }
}
