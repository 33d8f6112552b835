/*
 * Builds the actions and menus of the main window of a workbench host for a SharePoint sidebar.
 * makeActions creates and registers the workbench and sidebar actions, then builds local actions
 * for tiling, always-on-top, preferences, close and usage mail. fillMenuBar builds the top-level
 * File, Edit, View and Help menus. Each holds one placeholder, is emptied before it opens, and is
 * refilled by its listener from the action fields and from submenus built once per call. The
 * listeners read those fields, so makeActions must run before the menus open;
 * updateCheckboxActions copies the configuration into the two checkbox actions.
 */
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;
using java.util.logging;
using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.preference;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.ui;
using org.eclipse.ui.actions;
using org.eclipse.ui.application;
using org.eclipse.ui.dialogs;
using org.eclipse.ui.views.markers;
using com.daltedor.common;
using com.daltedor.sharepoint.preferences.preferences;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.logging;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
	/// <summary>
	/// The workbench gives this advisor to one window: makeActions runs first, then the fill
	/// methods, which only place the actions already built.
	/// </summary>
	public class ApplicationActionBarAdvisor : ActionBarAdvisor
	{
		// Actions - important to allocate these only in makeActions, and then use them
		// in the fill methods. This ensures that the actions aren't recreated
		// when fillActionBars is called with FILL_PROXY.
		private ActionFactory.IWorkbenchAction exitAction;

		private IAction helpContentAction;

		private IAction preferencesAction;

		private ActionFactory.IWorkbenchAction aboutAction;

		private IAction closeAction;

		/// <summary>
		/// The sidebar factories create upload through delete for each window, and they appear in
		/// the File menu in this order.
		/// </summary>
		private IAction upload;

		private IAction uploadNewVersion;

		private IAction saveAs;

		private IAction delete;

		private IAction openApplicationPage;

        /// <summary>
        /// Made in makeLocalActions rather than by a factory and not registered; it appears in the
        /// View menu and, through a drop-down, in the standalone contributed actions.
        /// </summary>
        private IAction tileWithNotes;

        private IAction untileWithNotes;

        private IAction openTiledWithNotes;

        /// <summary>
        /// A checkbox whose checked state is loaded from the UI configuration and written back when
        /// it runs.
        /// </summary>
        private IAction alwaysOnTop;

		private IAction copy;

		private IAction cut;

		private IAction copyLink;

		private IAction paste;

		private IAction search;

		private IAction openInBrowser;

		private IAction createListView;

		private IAction addSiteCollections;

		private IAction up;

		private IAction back;

		private IAction forward;

        private IAction refresh;

        private IAction properties;

        /// <summary>
        /// Built from the NAVIGATE_TO_PARENT factory entry, not from ActionFactory.UP, which
        /// supplies up.
        /// </summary>
        private IAction navigate2Location;

        /// <summary>
        /// Each MnemonicsManager built in fillMenuBar gets this logger.
        /// </summary>
        private static Logger Log = Logger.getLogger(typeof(ApplicationActionBarAdvisor).FullName);

        private IAction sendUsageLog;

        /// <summary>
        /// Only hands the configurer to the base class; every action field stays null until
        /// makeActions runs.
        /// </summary>
        public ApplicationActionBarAdvisor(IActionBarConfigurer configurer)
            : base(configurer)
            
			{
        }
		
		/// <summary>
		/// Registering an action ties it to the window's key bindings and disposes it when the
		/// window closes; the local actions made at the end skip this step.
		/// </summary>
		protected override void makeActions(IWorkbenchWindow window)
		{
			// Stock workbench actions bound to this window: QUIT becomes the File menu's Exit
			// entry and HELP_CONTENTS the first Help entry.
			exitAction = ActionFactory.QUIT.create(window);
            helpContentAction = ActionFactory.HELP_CONTENTS.create(window);

			register(exitAction);
			register(helpContentAction);

			aboutAction = ActionFactory.ABOUT.create(window);
			register(aboutAction);

			// The file-operation actions come from the sidebar factory and are bound to the same
			// window.
			upload = SidebarActionFactory.UPLOAD.create(window);
			uploadNewVersion = SidebarActionFactory.UPLOADNEWVERSION.create(window);
			saveAs = SidebarActionFactory.SAVEAS.create(window);
			delete = SidebarActionFactory.DELETE.create(window);

			register(upload);
			register(uploadNewVersion);
			register(saveAs);
			register(delete);

			copy = SidebarActionFactory.COPY.create(window);
			cut = SidebarActionFactory.CUT.create(window);
			copyLink = SidebarActionFactory.COPY_LINK.create(window);
			paste = SidebarActionFactory.PASTE.create(window);
			openApplicationPage = SidebarActionFactory.OPEN_APPLICATION_PAGE.create(window);
			properties = SidebarActionFactory.PROPERTIES.create(window);
			navigate2Location = SidebarActionFactory.NAVIGATE_TO_PARENT.create(window);
			// Search is not a factory entry: createSearchAction restyles the workbench FIND
			// action.
			search = ApplicationActionBarAdvisor.createSearchAction(window);
			
            register(copy);
            register(cut);
            register(copyLink);
            register(paste);
            register(openApplicationPage);
			register(search);
			register(properties);
			register(navigate2Location);

			openInBrowser = SidebarActionFactory.OPEN_IN_BROWSER.create(window);
			addSiteCollections = SidebarActionFactory.ADD_SITE_COLLECTIONS.create(window);
			back = SidebarActionFactory.BACK.create(window);
			forward = SidebarActionFactory.FORWARD.create(window);
			// Up is the stock workbench action; back, forward and refresh come from the sidebar
			// factory.
			up = ActionFactory.UP.create(window);
			refresh = SidebarActionFactory.REFRESH.create(window);
			createListView = SidebarActionFactory.CREATE_LISTVIEW.create(window);

			register(openInBrowser);
			register(addSiteCollections);
			register(up);
			register(back);
			register(forward);
			register(refresh);
			register(createListView);

			// Runs last, so every factory action exists before the local actions and the checkbox
			// sync.
			makeLocalActions();
		}

		/// <summary>
		/// Each local action is a small Action subclass whose run calls one static manager or
		/// configuration method; alwaysOnTop and openTiledWithNotes use the checkbox style.
		/// </summary>
		private void makeLocalActions()
		{
			tileWithNotes = new IActionAnonymousInnerClass(this, RcpHostMessages.SystemTrayTilewithLotusNotes);
			// The icon is loaded relative to this object's class; the same "RcpHost.Tile" key
			// names the drop-down image in fillMenuBar.
			Image img = JUIUtil.loadImage(Util.getClassFromObject(this), "/icons/RcpHost.Tile.png");
			tileWithNotes.setImageDescriptor(ImageDescriptor.createFromImage(img));
			tileWithNotes.setId("RcpHost.Tile");
			this.untileWithNotes = new IActionAnonymousInnerClass2(this, RcpHostMessages.SystemTrayUndoTile);
			this.untileWithNotes.setId("RcpHost.Untile");
			// The provider is fetched once here and kept by the always-on-top action, so its run
			// writes back to this same provider.
			IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();

			this.alwaysOnTop = new IActionAnonymousInnerClass3(this, RcpHostMessages.MainMenuAlwaysOnTop, IAction.AS_CHECK_BOX, provider);

			this.openTiledWithNotes = new IActionAnonymousInnerClass4(this, RcpHostMessages.MainMenuOpenTiledWithNotes, IAction.AS_CHECK_BOX);

			this.preferencesAction = new IActionAnonymousInnerClass5(this, RcpHostMessages.MainMenuPreferences);

			this.closeAction = new IActionAnonymousInnerClass6(this, RcpHostMessages.MainMenuClose);

			sendUsageLog = new IActionAnonymousInnerClass7( this, RcpHostMessages.MainMenuSendUsageInfo );

			// Gives both checkboxes their initial state before any menu is shown.
			updateCheckboxActions();
		}

		/// <summary>
		/// Called at creation and whenever the View menu opens; if no configuration provider
		/// exists, both checkboxes keep their current state, even though open-tiled is read from
		/// ApplicationConfiguration.
		/// </summary>
		private void updateCheckboxActions()
		{
			IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();
			if (provider != null)
			{
				UIConfiguration ui = provider.getUIConfiguration();
				this.alwaysOnTop.setChecked(ui.getAlwaysOnTop());
				this.openTiledWithNotes.setChecked(ApplicationConfiguration.getApplicationConfiguration().getOpenTiled());

			}
		}

		/// <summary>
		/// Builds four top-level menus that are rebuilt on each opening, plus the submenus they
		/// embed; a standalone extension provider, if there is one, fills those submenus.
		/// </summary>
		protected override void fillMenuBar(IMenuManager menuBar)
		{
            // One disabled action is shared by the New, Favorites, Sort by, Sites and Views
            // submenus, so each shows at least this entry before the extension provider adds
            // items.
            Action noneApplicableAction = new IActionAnonymousInnerClassEmpty(this, RcpHostMessages.ActionBarNoneApplicable);
			noneApplicableAction.setEnabled(false);

            // New and Application labels get their mnemonics here, the four submenus through
            // subMenuMnemonics, and the top-level menus through manager.
            MnemonicsManager mnemonicsManager = new MnemonicsManager(Log);

			// File
			MenuManager fileMenu = new MenuManager(mnemonicsManager.assign(RcpHostMessages.MainMenuNew), IWorkbenchActionConstants.M_NEW);
            fileMenu.add(noneApplicableAction);

            // Gets no placeholder and is not passed to the extension provider; it only appears as
            // a submenu inside File.
            MenuManager AppMenu = new MenuManager(mnemonicsManager.assign(RcpHostMessages.MainMenuApplication), "application");

            MnemonicsManager subMenuMnemonics = new MnemonicsManager(Log);

			// Favorites
			MenuManager FavMenu = new MenuManager(subMenuMnemonics.assign(RcpHostMessages.MainMenuFavorites), "favorites");
			FavMenu.add(noneApplicableAction);

			MenuManager SortMenu = new MenuManager(subMenuMnemonics.assign(RcpHostMessages.MainMenuSortBy), "sortby");
			SortMenu.add(noneApplicableAction);

			// Sites
			MenuManager SiteMenu = new MenuManager(subMenuMnemonics.assign(RcpHostMessages.MainMenuSites), "sites");
			SiteMenu.add(noneApplicableAction);

			// Views
			MenuManager ViewMenu = new MenuManager(subMenuMnemonics.assign(RcpHostMessages.MainMenuViews), "views");
			ViewMenu.add(noneApplicableAction);

            // A null provider passes the cast and skips the block, leaving each submenu with only
            // its placeholder.
            StandaloneMenuExtensionProvider standaloneProvider = (StandaloneMenuExtensionProvider)ExtensionsHelper.getMenuExtensionProvider();

			if (standaloneProvider != null)
            {
                standaloneProvider.registerContentTypesMenu(fileMenu);
                standaloneProvider.registerFavoritesMenu(FavMenu);
                standaloneProvider.registerSortByMenu(SortMenu);
                standaloneProvider.registerSitesMenu(SiteMenu);
                standaloneProvider.registerViewsMenu(ViewMenu);

                // Local actions
                DropMenuExtProviderAction tileActions = new DropMenuExtProviderAction(0, new IAction[] { tileWithNotes, untileWithNotes });
                tileActions.setText(RcpHostMessages.ToolBarTileDropDown);
                tileActions.setToolTipText(RcpHostMessages.ToolBarTileDropDownTitle);
                tileActions.setImageDescriptor(SidebarImages.getDescriptor("RcpHost.Tile"));

                // The drop-down is contributed only when the window is not embedded.
                if (!JUIUtil.EMBEDDED_WINDOW)
                {
                    standaloneProvider.setContributedActions(new IAction[] { tileActions });
                }


            }

			MnemonicsManager manager = new MnemonicsManager(Log);
            MenuManager fileMnemonicHelper = new MenuManager(manager.assign(RcpHostMessages.MainMenuFile), IWorkbenchActionConstants.M_FILE);
			// The placeholder keeps the menu from being empty before it first opens; because
			// setRemoveAllWhenShown(true) clears it before each menuAboutToShow, the listener
			// rebuilds the real items on every opening.
			fileMnemonicHelper.add(new ActionAnonymousInnerClassEmpty(this));
			menuBar.add(fileMnemonicHelper);

            fileMnemonicHelper.setRemoveAllWhenShown(true);
			// The listener gets the New submenu (fileMenu) and AppMenu so it can place them in
			// File.
			fileMnemonicHelper.addMenuListener(new IMenuListenerAnonymousInnerClass(this, fileMenu, AppMenu));

			MenuManager editMenu = new MenuManager(manager.assign(RcpHostMessages.MainMenuEdit), IWorkbenchActionConstants.M_EDIT);
			menuBar.add(editMenu);
			editMenu.setRemoveAllWhenShown(true);
			editMenu.add(new ActionAnonymousInnerClassEmpty2(this));
			editMenu.addMenuListener(new IMenuListenerAnonymousInnerClass2(this));

			// VIEW MENU
			MenuManager viewMenu = new MenuManager(manager.assign(RcpHostMessages.MainMenuView), IWorkbenchActionConstants.M_VIEW);
			viewMenu.setRemoveAllWhenShown(true);
			viewMenu.add(new ActionAnonymousInnerClassEmpty3(this));
			menuBar.add(viewMenu);

            // The listener stores these four menus by position as sites, favorites, views and
            // sort, so this order must match its constructor.
            viewMenu.addMenuListener(new IMenuListener2(this, SiteMenu, FavMenu, ViewMenu, SortMenu));



			MenuManager help = new MenuManager(manager.assign(RcpHostMessages.MainMenuHelp), IWorkbenchActionConstants.M_HELP);
			help.setRemoveAllWhenShown(true);
			help.add(new ActionAnonymousInnerClassEmpty4(this));
			
			menuBar.add(help);
			// Help is rebuilt on each opening, so the check that decides whether the usage-log
			// entry appears runs every time.
			help.addMenuListener(new IMenuListener2AnonymousInnerClass(this));
		}

		/// <summary>
		/// A placeholder with no text or behaviour; it only keeps File non-empty until the listener
		/// replaces it.
		/// </summary>
		private class ActionAnonymousInnerClassEmpty : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public ActionAnonymousInnerClassEmpty(ApplicationActionBarAdvisor outerInstance)
            {
				this.outerInstance = outerInstance;
			}

			
		}

		/// <summary>
		/// Tiles the window with notes by calling ApplicationWindowManager; used by tileWithNotes.
		/// </summary>
		private class IActionAnonymousInnerClass : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClass(ApplicationActionBarAdvisor outerInstance, string name)
                : base(name)
            {
				this.outerInstance = outerInstance;
			}

            public override void run()
            {
				ApplicationWindowManager.tileWithNotes();
			}
        }

        /// <summary>
        /// Undoes tiling through ApplicationWindowManager; used by untileWithNotes.
        /// </summary>
        private class IActionAnonymousInnerClass2 : Action
        {
            private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClass2(ApplicationActionBarAdvisor outerInstance, string name)
                : base(name)
            {
                this.outerInstance = outerInstance;
            }

            public override void run()
            {

                ApplicationWindowManager.untileWithNotes();

            }

        }

        /// <summary>
        /// Backs alwaysOnTop: as a checkbox action its checked state has already been toggled when
        /// run is called, so isChecked() is the new value.
        /// </summary>
        private class IActionAnonymousInnerClass3 : Action
        {
            private readonly ApplicationActionBarAdvisor outerInstance;


            public IActionAnonymousInnerClass3(ApplicationActionBarAdvisor outerInstance, string name, int style, IConfigurationProvider icp)
				: base(name, style)
            {
				this.outerInstance = outerInstance;
				this.icp = icp;
			}
			private IConfigurationProvider icp;

            public override void run()
            {
				// Applies the new value to the window first, then saves it by reading the UI
				// configuration, updating it and writing it back through the stored provider.
				ApplicationWindowManager.setAlwaysOnTop(isChecked());
				UIConfiguration ui = icp.getUIConfiguration();
				ui.setAlwaysOnTop(isChecked());
				icp.setUIConfiguration(ui);
			}
		}

		/// <summary>
		/// Backs openTiledWithNotes: run only saves the open-tiled setting and does not tile or
		/// untile the current window.
		/// </summary>
		private class IActionAnonymousInnerClass4 : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClass4(ApplicationActionBarAdvisor outerInstance, string name, int style)
                : base(name, style)
            {
				this.outerInstance = outerInstance;
			}

            public override void run()
            {
				ApplicationConfiguration.getApplicationConfiguration().setOpenTiled(isChecked());
			}
		}

		/// <summary>
		/// Backs preferencesAction: run opens the preference dialog on the active shell.
		/// </summary>
		private class IActionAnonymousInnerClass5 : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClass5(ApplicationActionBarAdvisor outerInstance, string name)
                : base(name)
            {
				this.outerInstance = outerInstance;
			}

            public override void run()
            {
                // Preselects the page whose id is the full name of SharePointPreferencePage, with
                // no page filter and no data object.
                PreferenceDialog dialog = PreferencesUtil.createPreferenceDialogOn(
                        JUIUtil.getActiveShell(), typeof(SharePointPreferencePage).FullName,
                        null, null);
                dialog.open();
            }
        }

        /// <summary>
        /// Backs closeAction: despite the label, run minimizes the window; quitting is left to
        /// exitAction.
        /// </summary>
        private class IActionAnonymousInnerClass6 : Action
        {
            private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClass6(ApplicationActionBarAdvisor outerInstance, string name)
                : base(name)
            {
                this.outerInstance = outerInstance;
            }

            public override void run()
            {
                ApplicationWindowManager.minimizeWindow();
            }
        }

        /// <summary>
        /// Backs sendUsageLog: run hands the collected usage information to
        /// UsageLogManager.sendMail.
        /// </summary>
        private class IActionAnonymousInnerClass7 : Action
        {
            private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClass7( ApplicationActionBarAdvisor outerInstance, string name)
                : base(name)
            {
                this.outerInstance = outerInstance;
            }

            public override void run()
            {
                UsageLogManager.sendMail();
            }
        }

        /// <summary>
        /// Gives the shared disabled placeholder its label; it has no run override.
        /// </summary>
        private class IActionAnonymousInnerClassEmpty : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public IActionAnonymousInnerClassEmpty(ApplicationActionBarAdvisor outerInstance, string name)
                : base(name)
            {
				this.outerInstance = outerInstance;
			}

			
		}

		/// <summary>
		/// Rebuilds File on each opening, placing New, the file operations, Application,
		/// Preferences, Close and Exit, with named separators between groups.
		/// </summary>
		private class IMenuListenerAnonymousInnerClass : IMenuListener
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

			private MenuManager contentTypesMenuMenu;
			private MenuManager applicationMenuMenu;

            public IMenuListenerAnonymousInnerClass(ApplicationActionBarAdvisor outerInstance, MenuManager mm1, MenuManager mm2)
            {
				this.outerInstance = outerInstance;
				contentTypesMenuMenu = mm1;
				applicationMenuMenu = mm2;
			}

            /// <summary>
            /// Separators are added to the menu itself, while actions and submenus go through
            /// MenuRegistrator, which wraps the same menu.
            /// </summary>
            public virtual void menuAboutToShow(IMenuManager m)
            {
				MenuRegistrator helper = new MenuRegistrator(m);
				helper.add(contentTypesMenuMenu);
				helper.add(new IAction[] {
						outerInstance.upload,
						outerInstance.uploadNewVersion,
						outerInstance.saveAs,
						outerInstance.delete
				});
				m.add(new Separator("fileops"));
				helper.add(applicationMenuMenu);

                m.add(new Separator("updatesops"));
                helper.add(new IAction[] { 
						outerInstance.preferencesAction
				});

				m.add(new Separator("prefs"));
                helper.add(new IAction[] { 
						outerInstance.closeAction,
						outerInstance.exitAction,
				});
            }
		}

		/// <summary>
		/// The Edit menu's placeholder, replaced on each opening.
		/// </summary>
		private class ActionAnonymousInnerClassEmpty2 : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public ActionAnonymousInnerClassEmpty2(ApplicationActionBarAdvisor outerInstance)
            {
				this.outerInstance = outerInstance;
			}

			
		}

		/// <summary>
		/// The View menu's placeholder, replaced on each opening.
		/// </summary>
		private class ActionAnonymousInnerClassEmpty3 : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public ActionAnonymousInnerClassEmpty3(ApplicationActionBarAdvisor outerInstance)
            {
				this.outerInstance = outerInstance;
			}

			 
		}

		/// <summary>
		/// Rebuilds View on each opening from the submenus made in fillMenuBar and from the
		/// window's navigation, tiling and checkbox actions.
		/// </summary>
		private class IMenuListener2 : IMenuListener
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

			private MenuManager sitesMenu;
			private MenuManager favoritesMenu;
            private MenuManager viewsMenu;
			private MenuManager sortMenu;

			public IMenuListener2(ApplicationActionBarAdvisor outerInstance, MenuManager mm1, MenuManager mm2, MenuManager mm3, MenuManager mm4)
            {
				this.outerInstance = outerInstance;
				sitesMenu = mm1;
                favoritesMenu = mm2;
                viewsMenu = mm3;
				sortMenu = mm4;
			}

			public virtual void menuAboutToShow(IMenuManager m)
            {
				MenuRegistrator helper = new MenuRegistrator(m);

				// Opening in the browser and the application page come first, above the named
				// "sites" separator.
				helper.add(new IAction[] {
						outerInstance.openInBrowser,
						outerInstance.openApplicationPage
				});
				m.add(new Separator("sites"));
				helper.add(sitesMenu);
                helper.add(favoritesMenu);
                helper.add(viewsMenu);
				
				// Tile actions
                m.add(new Separator("tile"));
                helper.add(new IAction[] { 
						outerInstance.tileWithNotes,
						outerInstance.untileWithNotes
				});

				m.add(new Separator("backforward"));
                // Back and forward come from the sidebar factory, up from the workbench factory.
                helper.add(new IAction[] { 
						outerInstance.back,
						outerInstance.forward,
						outerInstance.up,
				});

				m.add(new Separator("properties"));
				helper.add(new IAction[] { 
						outerInstance.properties
				});

				m.add(new Separator("sortby"));
                helper.add(new IAction[] { 
						outerInstance.refresh
				});
				// Sort by follows Refresh inside the "sortby" group.
				helper.add(sortMenu);

                m.add(new Separator("addsitecollections"));
                helper.add(new IAction[] { 
						outerInstance.addSiteCollections
				});

                m.add(new Separator("openttiled"));
                // Both checkbox actions share a group; their states are refreshed below after they
                // are placed.
                helper.add(new IAction[] { 
						outerInstance.openTiledWithNotes,
						outerInstance.alwaysOnTop
				});

                m.add(new Separator("createlistview"));
                helper.add(new IAction[] { 
						outerInstance.createListView
				});

                // Rereads the configuration on every opening, so changes made elsewhere show in
                // the checkbox states.
                outerInstance.updateCheckboxActions();
            }
            }

		/// <summary>
		/// Rebuilds Edit on each opening: cut, copy, copy link and paste, then search after a
		/// separator.
		/// </summary>
		private class IMenuListenerAnonymousInnerClass2 : IMenuListener
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public IMenuListenerAnonymousInnerClass2(ApplicationActionBarAdvisor outerInstance)
            {
				this.outerInstance = outerInstance;
			}

			public virtual void menuAboutToShow(IMenuManager m)
            {
				MenuRegistrator helper = new MenuRegistrator(m);

				helper.add(new IAction[] {
						outerInstance.cut,
						outerInstance.copy,
						outerInstance.copyLink,
						outerInstance.paste
				});
				m.add(new Separator("search"));
				helper.add(new IAction[] { 
						outerInstance.search
				});
			}
		}

		/// <summary>
		/// The Help menu's placeholder, replaced on each opening.
		/// </summary>
		private class ActionAnonymousInnerClassEmpty4 : Action
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public ActionAnonymousInnerClassEmpty4(ApplicationActionBarAdvisor outerInstance)
            {
				this.outerInstance = outerInstance;
			}

			
		}

		/// <summary>
		/// Rebuilds Help on each opening: help contents, then the usage-log entry between unnamed
		/// separators only when UsageLogManager.enabled() is true, then About.
		/// </summary>
		private class IMenuListener2AnonymousInnerClass : IMenuListener
		{
			private readonly ApplicationActionBarAdvisor outerInstance;

            public IMenuListener2AnonymousInnerClass(ApplicationActionBarAdvisor outerInstance)
            {
				this.outerInstance = outerInstance;
			}

			public virtual void menuAboutToShow(IMenuManager m)
            {

				MenuRegistrator helper = new MenuRegistrator(m);


				helper.add(new IAction[] { 
						outerInstance.helpContentAction
				});

                if (UsageLogManager.enabled())
                {
                m.add(new Separator());
                    helper.add(new IAction[] { 
						outerInstance.sendUsageLog
				});
                    m.add(new Separator());
                }

                helper.add(new IAction[] { 
						outerInstance.aboutAction
				});
			}
        }

        /// <summary>
        /// The cool bar gets one flat toolbar, with text to the right of images, that holds only
        /// the forward action.
        /// </summary>
        protected override void fillCoolBar(ICoolBarManager coolBar)
        {
            IToolBarManager toolbar = new ToolBarManager(SWT.FLAT | SWT.RIGHT);
            coolBar.add(new ToolBarContributionItem(toolbar, "main"));
			toolbar.add(this.forward);
        }

        /// <summary>
        /// Reuses the workbench FIND action for this window but gives it the sidebar's search text
        /// and normal and disabled icons.
        /// </summary>
        private static IAction createSearchAction(IWorkbenchWindow window)
        {
            ActionFactory.IWorkbenchAction action = ActionFactory.FIND.create(window);
            action.setText(SideBarMessages.SearchButtonTitle);
		    action.setImageDescriptor(FabricImages.ICON_SEARCH.getDescriptor());
		    action.setDisabledImageDescriptor(FabricImages.ICON_SEARCH.getDisabledDescriptor());
		    
		    return action;
        }
    }
}
