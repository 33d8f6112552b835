/*
 * Drives the lifecycle of a workbench window in an Eclipse RCP host that runs either standalone or
 * embedded in another process, as chosen by JUIUtil.EMBEDDED_WINDOW. A standalone start first
 * checks for an earlier instance; if one exists, it writes a restore message into that instance's
 * hidden listener window and exits, and otherwise it opens such a listener itself. The workbench
 * then calls preWindowOpen, createWindowContents, postWindowCreate, postWindowOpen and the close
 * hooks in turn, which shape the window and leave placement, tiling and hiding to
 * ApplicationWindowManager. Standalone windows also get a system tray icon whose menu items send
 * numbered actions to menuActionHandler. An embedded host given a parent process id starts a
 * watchdog thread that shuts the process down when that parent ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Util = ikvm.runtime.Util;
using IKVM.Attributes;
using System.Resources;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
	/// <summary>
	/// The static flags are shared by every advisor in the process, so the running-instance check
	/// and the embedded setup run at most once even if more windows are created.
	/// </summary>
	public class ApplicationWorkbenchWindowAdvisor : global::org.eclipse.ui.application.WorkbenchWindowAdvisor
	{
		/// <summary>
		/// Read-only access to the class logger, which is named after this type's full name.
		/// </summary>
		public static global::java.util.logging.Logger Log
		{
			[HideFromJava]
			get
			{
				return global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor._log;
			}
		}

        /// <summary>
        /// Used at FINE level by the close hooks and the watchdog, each passing a new Exception so
        /// the log record carries the caller's stack trace.
        /// </summary>
        internal static global::java.util.logging.Logger _log = global::java.util.logging.Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor).FullName);

		/// <summary>
		/// Replaced by reloadUIConfiguration each time it runs, read for the always-on-top flag
		/// once the window opens, and set to null in dispose.
		/// </summary>
		private global::com.daltedor.sharepoint.sidebar.extensions.UIConfiguration _uiConfiguration;

		/// <summary>
		/// The listener shell that startListening creates in standalone mode only; it stays null
		/// when embedded and is disposed with the advisor.
		/// </summary>
		private global::org.eclipse.swt.widgets.Shell _listenerShell;

		/// <summary>
		/// The text a second instance writes into the listener's edit control; the listener
		/// compares the whole field against it, so any other text is ignored.
		/// </summary>
		private const string RESTORE_MESSAGE = "RESTORE";

		private const string PLUGIN_ID = "com.daltedor.sharepoint.sidebar.rcphost";

		/// <summary>
		/// Both sides of the hand-off use this title: startListening sets it on the listener shell,
		/// and RestoreSpinInstance looks up a top-level window by this exact title.
		/// </summary>
		public const string SPIN_LISTENER_TITLE = "SpinListenerShell";

		/// <summary>
		/// Set to true by the first constructor call, so later advisors in the same process skip
		/// the running-instance check and only the first window of a process can trigger the
		/// hand-off and exit.
		/// </summary>
		private static bool _isRunning = false;

		/// <summary>
		/// Created once for embedded mode and held only in this static field; nothing else in this
		/// class reads it.
		/// </summary>
		private static global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher _dlgFocusWatcher;

		/// <summary>
		/// Guards the embedded-only setup in the constructor, so the focus watcher and the
		/// preference-page removal happen once per process.
		/// </summary>
		private static bool _embeddedOptionsInitialized = false;

		/// <summary>
		/// Action codes 1 to 5 that the tray adapters send to menuActionHandler; a code outside
		/// this set falls through the switch and does nothing.
		/// </summary>
		internal const int TRAY_OPEN_WINDOW = 1;

		internal const int TRAY_TILE_WINDOW = 2;

		internal const int TRAY_UNTILE_WINDOW = 3;

		internal const int TRAY_OPEN_PREFERENCES = 4;

		internal const int TRAY_EXIT_APPLICATION = 5;

		/// <summary>
		/// The duplicate-instance hand-off runs before any state is set, so a second standalone
		/// process exits without creating a listener, a tray icon or a watchdog.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ApplicationWorkbenchWindowAdvisor(global::org.eclipse.ui.application.IWorkbenchWindowConfigurer configurer) : base(configurer)
		{
			// Embedded windows skip this check entirely, so an embedded start never hands off and
			// never exits here.
			if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW && !_isRunning && global::com.daltedor.common.win32.SpinInstanceFinder.CheckRunningInstance())
			{
				RestoreSpinInstance();
				// Ends the second process with status 0, so the rest of the constructor does not
				// run in that case.
				global::java.lang.System.exit(0);
			}
			_isRunning = true;
			if (!_embeddedOptionsInitialized && global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.ClassInit();
				_dlgFocusWatcher = new global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher(global::org.eclipse.swt.widgets.Display.getDefault());
				//Removing the 'Languages' option from Preferences.
				global::org.eclipse.ui.PlatformUI.getWorkbench().getPreferenceManager().remove("com.daltedor.sharepoint.sidebar.rcphost.Languages");
				_embeddedOptionsInitialized = true;
			}
			// Only a standalone process listens for restore messages, which matches the check
			// above where only standalone starts send them.
			if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				startListening();
			}
			// A parent id of zero means no embedding parent was given, so no watchdog thread is
			// started.
			if (global::com.daltedor.sharepoint.sidebar.rcphost.Application.getEmbeddedParentPid() != 0L)
			{
				global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.WatchDogRunnable wdr = new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.WatchDogRunnable(global::com.daltedor.sharepoint.sidebar.rcphost.Application.getEmbeddedParentPid());
				global::java.lang.Thread wd = new global::java.lang.Thread(wdr);
				wd.start();
			}
			return;
		}

		/// <summary>
		/// This is the second-instance side of the hand-off. It finds the first instance's listener
		/// shell by title, then the child window of class Edit (the native control behind the SWT
		/// Text on Windows), and sets that control's text to RESTORE with WM_SETTEXT. This fires
		/// the Text's Modify listener in the other process.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RestoreSpinInstance()
		{
			// Builds a null-terminated native string from the title for FindWindow.
			global::org.eclipse.swt.@internal.win32.TCHAR szAppName = new global::org.eclipse.swt.@internal.win32.TCHAR(0, SPIN_LISTENER_TITLE, true);
			global::com.daltedor.common.ExtLONG RestoreWindow = new global::com.daltedor.common.ExtLONG(global::org.eclipse.swt.@internal.win32.OS.FindWindow((global::org.eclipse.swt.@internal.win32.TCHAR)null, szAppName));
			// FindWindow returns 0 when no window has the title, for example if the other instance
			// has not created its listener yet; nothing is sent, and the caller still exits.
			if (RestoreWindow.value == 0L)
			{
				return;
			}
			// Replaces the shell handle with the handle of the edit control inside it, so the
			// message changes the text field rather than the shell's title.
			RestoreWindow.value = (int)global::com.daltedor.common.win32.Shell32Wrapper.FindWindowByClass("Edit", RestoreWindow.value);
			global::org.eclipse.swt.@internal.win32.OS.SendMessage(RestoreWindow.value, global::org.eclipse.swt.@internal.win32.OS.WM_SETTEXT, 0L, new global::org.eclipse.swt.@internal.win32.TCHAR(0, RESTORE_MESSAGE, true));
		}

		/// <summary>
		/// Creates the listener shell that RestoreSpinInstance in a later process looks for. The
		/// shell is never opened here, so it stays invisible, while its Text still exists as a
		/// native control that can receive WM_SETTEXT.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void startListening()
		{
			_listenerShell = new global::org.eclipse.swt.widgets.Shell(global::org.eclipse.swt.widgets.Display.getDefault());
			_listenerShell.setText(SPIN_LISTENER_TITLE);
			global::org.eclipse.swt.widgets.Text txt = new global::org.eclipse.swt.widgets.Text(_listenerShell, global::org.eclipse.swt.SWT.NONE);
			// A Modify listener reacts to changes of the field's text, including a change made by
			// another process's WM_SETTEXT.
			txt.addListener(global::org.eclipse.swt.SWT.Modify, new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.RestoreMessageListener(this, txt));
		}

		/// <summary>
		/// In embedded mode the shell takes the application background unless the configuration
		/// asks for the theme colour. In either mode, INHERIT_FORCE then makes child controls take
		/// the shell's background.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setTheme(global::org.eclipse.swt.widgets.Shell shell)
		{
			if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW && global::com.daltedor.configurations.SidebarConfiguration.UseThemeColor.isFalse())
			{
				shell.setBackground(global::com.daltedor.common.JUIUtil.getAppBackground());
			}
			shell.setBackgroundMode(global::org.eclipse.swt.SWT.INHERIT_FORCE);
		}

		/// <summary>
		/// Drops the configuration reference and disposes the listener shell before the base
		/// advisor does its own cleanup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void dispose()
		{
			_uiConfiguration = null;
			global::com.daltedor.common.JUIUtil.safeDispose(_listenerShell);
			base.dispose();
		}

		/// <summary>
		/// Builds the tray icon for standalone mode only; when the display reports no system tray,
		/// no icon or menu is created.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initSystemTray()
		{
			if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				return;
			}
			global::org.eclipse.swt.widgets.Shell shell = getWindowConfigurer().getWindow().getShell();
			global::org.eclipse.swt.widgets.Display display = shell.getDisplay();
			global::org.eclipse.swt.widgets.Tray tray = display.getSystemTray();
			if ((object)tray != null)
			{
				global::org.eclipse.swt.widgets.TrayItem item = new global::org.eclipse.swt.widgets.TrayItem(tray, global::org.eclipse.swt.SWT.NONE);
				global::org.eclipse.swt.graphics.Image trayImg = global::com.daltedor.common.JUIUtil.loadImage(Util.getClassFromObject(this), "/icons/spin.png");
				item.setImage(trayImg);
				item.setToolTipText(global::com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTrayTooltip);
				// The data string tags the tray item; nothing in this class reads it back.
				item.setData("DaltedorIntegrator");
				global::org.eclipse.swt.widgets.Menu trayMenu = createTrayMenu(shell);
				// MenuDetect, usually a right click on the icon, shows the popup built above; a
				// default selection, usually a double click, opens the main window through
				// TRAY_OPEN_WINDOW.
				item.addListener(global::org.eclipse.swt.SWT.MenuDetect, new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.TrayMenuDetectListener(this, trayMenu));
				item.addSelectionListener(new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.TrayDefaultSelectionAdapter(this));
			}
		}

		/// <summary>
		/// Called from postWindowOpen. It loads the UI configuration and then, for a standalone
		/// window only, applies the startup tiling and always-on-top settings; embedded windows
		/// only load the configuration.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initUIConfiguration()
		{
			reloadUIConfiguration();
			if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				// Tiling at startup comes from the application configuration, while always-on-top
				// comes from the UI configuration just loaded.
				if (global::com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getOpenTiled())
				{
					global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.tileWithNotes();
				}
				if (_uiConfiguration.getAlwaysOnTop())
				{
					global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.setAlwaysOnTop(true);
				}
			}
		}

		/// <summary>
		/// Fetches the UI configuration from the provider on every call, so a value read after this
		/// call reflects the provider's current configuration rather than the one from startup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void reloadUIConfiguration()
		{
			_uiConfiguration = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getUIConfiguration();
		}

		/// <summary>
		/// Builds the popup in this order: documents (the default item), tile, undo tile, a
		/// separator, preferences, another separator and exit. Each item's adapter sends a fixed
		/// action code to menuActionHandler. Every label is passed through the same
		/// MnemonicsManager instance before it is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::org.eclipse.swt.widgets.Menu createTrayMenu(global::org.eclipse.swt.widgets.Shell shell)
		{
			global::org.eclipse.swt.widgets.Menu trayMenu = new global::org.eclipse.swt.widgets.Menu(shell, global::org.eclipse.swt.SWT.POP_UP);
			global::org.eclipse.ui.views.markers.MnemonicsManager mm = new global::org.eclipse.ui.views.markers.MnemonicsManager(_log);

			global::org.eclipse.swt.widgets.MenuItem document = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.PUSH);
			document.setText(mm.assign(global::com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTraySharePointDocuments));
			// The default item and the tray icon's default selection lead to the same action,
			// TRAY_OPEN_WINDOW.
			trayMenu.setDefaultItem(document);
			document.addSelectionListener(new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.OpenWindowSelectionAdapter(this));

			global::org.eclipse.swt.widgets.MenuItem tileOption = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.PUSH);
			tileOption.setText(mm.assign(global::com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTrayTilewithLotusNotes));
			tileOption.addSelectionListener(new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.TileSelectionAdapter(this));

			global::org.eclipse.swt.widgets.MenuItem undoTileOption = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.PUSH);
			undoTileOption.setText(mm.assign(global::com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTrayUndoTile));
			undoTileOption.addSelectionListener(new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.UntileSelectionAdapter(this));

			global::org.eclipse.swt.widgets.MenuItem separatorMenu = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.SEPARATOR);

			global::org.eclipse.swt.widgets.MenuItem preferencesOption = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.PUSH);
			preferencesOption.setText(mm.assign(global::com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTrayPreferences));
			preferencesOption.addSelectionListener(new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.PreferencesSelectionAdapter(this));

			global::org.eclipse.swt.widgets.MenuItem separator2Menu = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.SEPARATOR);

			global::org.eclipse.swt.widgets.MenuItem exitOption = new global::org.eclipse.swt.widgets.MenuItem(trayMenu, global::org.eclipse.swt.SWT.PUSH);
			exitOption.setText(mm.assign(global::com.daltedor.sharepoint.sidebar.rcphost.RcpHostMessages.SystemTrayExit));
			exitOption.addSelectionListener(new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.ExitSelectionAdapter(this));

			return trayMenu;
		}

		/// <summary>
		/// Dispatches tray actions by their TRAY_* code. Every tray adapter calls this one method,
		/// so the behaviour of a menu item is changed here rather than in its adapter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void menuActionHandler(int action)
		{
			switch (action)
			{
				case TRAY_OPEN_WINDOW:
					global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.activateWindow();
					reloadUIConfiguration();
					// Opening from the tray reloads the configuration and tiles again when the
					// application configuration asks for windows to open tiled, so reopening
					// follows the same rule as startup.
					if ((object)_uiConfiguration != null && global::com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getOpenTiled())
					{
						global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.tileWithNotes();
					}
					break;
				case TRAY_TILE_WINDOW:
					global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.tileWithNotes();
					break;
				case TRAY_UNTILE_WINDOW:
					global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.untileWithNotes();
					break;
				case TRAY_OPEN_PREFERENCES:
					// Opens the preference dialog over the active shell with the named page
					// selected; the null page list shows every page, and no data is passed to the
					// page.
					global::org.eclipse.ui.dialogs.PreferencesUtil.createPreferenceDialogOn(global::com.daltedor.common.JUIUtil.getActiveShell(), "com.daltedor.sharepoint.preferences.preferences.SharePointPreferencePage", null, null).open();
					break;
				case TRAY_EXIT_APPLICATION:
					// The tray's way to quit (the window's own close button only hides it): the
					// process's shutdown, which the advisor's preShutdown waits for to close the workbench.
					global::com.daltedor.common.ProcessUtils.shutdown();
					break;
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override global::org.eclipse.ui.application.ActionBarAdvisor createActionBarAdvisor(global::org.eclipse.ui.application.IActionBarConfigurer configurer)
		{
			return new global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationActionBarAdvisor(configurer);
		}

		/// <summary>
		/// Sets up the window before it exists: no cool bar and no status line, a shell without
		/// trim when embedded, and either a fixed starting size or the size and location chosen by
		/// ApplicationWindowManager.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void preWindowOpen()
		{
			global::org.eclipse.ui.application.IWorkbenchWindowConfigurer configurer = getWindowConfigurer();
			configurer.setShowCoolBar(false);
			configurer.setShowStatusLine(false);
			if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				configurer.setShellStyle(global::org.eclipse.swt.SWT.NO_TRIM);
			}
			// For example, a standalone window gets the short product name followed by one
			// trailing space, and an embedded window gets that name followed by " Embedded".
			configurer.setTitle(global::com.daltedor.sharepoint.sidebar.extensions.BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName() + " " + (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW ? "" : "Embedded"));
			if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				// Embedded windows start 0 wide and 300 high and skip the window manager's
				// placement.
				configurer.setInitialSize(new global::org.eclipse.swt.graphics.Point(0, 300));
			}
			else
			{
				global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.setInitialSizeAndLocation(getWindowConfigurer());
			}
		}

        /// <summary>
        /// Sets the theme on the shell before the base class builds its children. The
        /// progress-indicator flag is on only while the base class builds the contents, so the
        /// workbench window creates its progress region; that region's control is then hidden and
        /// the flag is turned off again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void createWindowContents(global::org.eclipse.swt.widgets.Shell shell)
		{
			setTheme(shell);

			getWindowConfigurer().setShowProgressIndicator(true);

			base.createWindowContents(shell);

			((global::org.eclipse.ui.@internal.WorkbenchWindow)getWindowConfigurer().getWindow()).getProgressRegion().getControl().setVisible(false);

			getWindowConfigurer().setShowProgressIndicator(false);
		}

        /// <summary>
        /// Runs after the shell exists but before it opens. It removes some file and help menu
        /// entries, applies the start-minimized option, hides the status bar, attaches the window
        /// manager's shell listener and builds the tray icon when this is the only window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void postWindowCreate()
		{
			global::org.eclipse.jface.action.IMenuManager mm = getWindowConfigurer().getActionBarConfigurer().getMenuManager();
			global::org.eclipse.jface.action.IContributionItem[] menuItems = mm.getItems();
			for (int menuIndex = 0; menuIndex < menuItems.Length; menuIndex++)
			{
				if (menuItems[menuIndex] is global::org.eclipse.jface.action.MenuManager)
				{
					global::org.eclipse.jface.action.IContributionItem[] miniMenuItems = ((global::org.eclipse.jface.action.MenuManager)menuItems[menuIndex]).getItems();
					for (int miniMenuIndex = 0; miniMenuIndex < miniMenuItems.Length; miniMenuIndex++)
					{
						// Ids are compared against the outer menu's id, not the child's, and the
						// removal runs once for each child item, so a file or help menu with no
						// children is left unchanged.
						if (global::java.lang.String.instancehelper_equals(menuItems[menuIndex].getId(), (object)"file"))
						{
							((global::org.eclipse.jface.action.MenuManager)menuItems[menuIndex]).remove("org.eclipse.ui.openLocalFile");
						}
						else
						{
							if (global::java.lang.String.instancehelper_equals(menuItems[menuIndex].getId(), (object)"help"))
							{
								((global::org.eclipse.jface.action.MenuManager)menuItems[menuIndex]).remove("group.updates");
								((global::org.eclipse.jface.action.MenuManager)menuItems[menuIndex]).remove("org.eclipse.update.ui.updateMenu");
								((global::org.eclipse.jface.action.MenuManager)menuItems[menuIndex]).remove("org.eclipse.ui.actions.showKeyAssistHandler");
							}
						}
					}
				}
			}

			// Minimizes the window before it opens; postWindowOpen then also hides a standalone
			// window that starts minimized.
			if (global::com.daltedor.sharepoint.sidebar.rcphost.Application.isStartMinimized())
			{
				global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.minimizeWindow(getWindowConfigurer().getWindow());
			}

			global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.hideStatusBar(getWindowConfigurer().getWindow());

			global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.initShellListener(getWindowConfigurer());

			// A count of 1 means this is the only workbench window at this point; when more
			// windows exist, no further tray icon is created.
			if (getWindowConfigurer().getWorkbenchConfigurer().getWorkbench().getWorkbenchWindowCount() == 1)
			{
				initSystemTray();
			}
		}

        /// <summary>
        /// Runs after the window is open. It loads the configuration and startup tiling, hides a
        /// standalone window that started minimized, refreshes always-on-top and marks the shell as
        /// opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void postWindowOpen()
		{
			initUIConfiguration();

			if (global::com.daltedor.sharepoint.sidebar.rcphost.Application.isStartMinimized() && !global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.hideWindow();
			}

			if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.refreshAlwaysOnTop();
			}

			global::org.eclipse.swt.widgets.Shell shell = getWindowConfigurer().getWindow().getShell();
			// Stores a new non-null object under the WINDOW_OPENED key to record on the shell that
			// this hook has run; nothing in this class reads it.
			shell.setData("WINDOW_OPENED", new global::java.lang.Object());
		}

        /// <summary>
        /// Logs the close with a stack trace at FINE level and removes the shell listener that
        /// postWindowCreate attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void postWindowClose()
		{
			global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor._log.log(global::java.util.logging.Level.FINE, "Workbench window closed.", new global::java.lang.Exception("Stack"));
			global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.removeShellListener(getWindowConfigurer());
		}

        /// <summary>
        /// Returning false vetoes the close, so the window's close button only hides the window;
        /// the process ends through the tray's exit action or the watchdog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool preWindowShellClose()
		{
			global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor._log.log(global::java.util.logging.Level.FINE, "Window shell closed.", new global::java.lang.Exception("Stack"));
			global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.hideWindow();
			return false;
		}

		/// <summary>
		/// This is the receiving end of the single-instance hand-off, registered on the Text inside
		/// the listener shell.
		/// </summary>
		internal class RestoreMessageListener : object, global::org.eclipse.swt.widgets.Listener
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			private global::org.eclipse.swt.widgets.Text _text;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal RestoreMessageListener(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa, global::org.eclipse.swt.widgets.Text t)
			{
				_advisor = awwa;
				_text = t;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void handleEvent(global::org.eclipse.swt.widgets.Event @event)
			{
				// Only text equal to RESTORE starts tiling; nothing here clears the field
				// afterwards.
				if (global::java.lang.String.instancehelper_equals(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor.RESTORE_MESSAGE, (object)_text.getText()))
				{
					global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWindowManager.tileWithNotes();
				}
			}
		}

		/// <summary>
		/// Shows the tray popup on demand; the menu is built once in initSystemTray and reused for
		/// every MenuDetect event.
		/// </summary>
		internal class TrayMenuDetectListener : object, global::org.eclipse.swt.widgets.Listener
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			private global::org.eclipse.swt.widgets.Menu _menu;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TrayMenuDetectListener(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa, global::org.eclipse.swt.widgets.Menu m)
			{
				_advisor = awwa;
				_menu = m;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void handleEvent(global::org.eclipse.swt.widgets.Event @event)
			{
				_menu.setVisible(true);
			}
		}

		/// <summary>
		/// Handles only the default-selection event, so a plain selection of the tray icon does
		/// nothing.
		/// </summary>
		internal class TrayDefaultSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TrayDefaultSelectionAdapter(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa)
			{
				_advisor = awwa;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetDefaultSelected(global::org.eclipse.swt.events.SelectionEvent e)
			{
				_advisor.menuActionHandler(TRAY_OPEN_WINDOW);
			}
		}

		/// <summary>
		/// This adapter and the adapters after it each send one fixed TRAY_* code to
		/// menuActionHandler for their menu item.
		/// </summary>
		internal class OpenWindowSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal OpenWindowSelectionAdapter(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa)
			{
				_advisor = awwa;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
			{
				_advisor.menuActionHandler(TRAY_OPEN_WINDOW);
			}
		}

		internal class TileSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TileSelectionAdapter(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa)
			{
				_advisor = awwa;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
			{
				_advisor.menuActionHandler(TRAY_TILE_WINDOW);
			}
		}

		internal class UntileSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UntileSelectionAdapter(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa)
			{
				_advisor = awwa;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
			{
				_advisor.menuActionHandler(TRAY_UNTILE_WINDOW);
			}
		}

		internal class PreferencesSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PreferencesSelectionAdapter(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa)
			{
				_advisor = awwa;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
			{
				_advisor.menuActionHandler(TRAY_OPEN_PREFERENCES);
			}
		}

		internal class ExitSelectionAdapter : global::org.eclipse.swt.events.SelectionAdapter
		{
			internal global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor _advisor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ExitSelectionAdapter(global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor awwa)
			{
				_advisor = awwa;
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
			{
				_advisor.menuActionHandler(TRAY_EXIT_APPLICATION);
			}
		}

		/// <summary>
		/// Runs on its own thread and blocks until the parent process handle is signalled, then
		/// shuts the process down so an embedded host ends together with its parent.
		/// </summary>
		internal class WatchDogRunnable : object, global::java.lang.Runnable
		{
			private long _parentProcessID;

			public WatchDogRunnable(long parentProcessID)
			{
				_parentProcessID = parentProcessID;
			}

			public virtual void run()
			{
				global::com.daltedor.common.win32.Shell32Wrapper.getInstance();
				// The stored parent id is cast to int for OpenProcess.
				long parentProcessHandler = global::com.daltedor.common.win32.Shell32Wrapper.OpenProcess((int)_parentProcessID);
				global::com.daltedor.common.win32.Shell32Wrapper.getInstance().WaitForHandle(parentProcessHandler);
				global::com.daltedor.sharepoint.sidebar.rcphost.ApplicationWorkbenchWindowAdvisor._log.log(global::java.util.logging.Level.FINE, "Watchdog calling shutdown.", new global::java.lang.Exception("Stack"));
				// This is the same shutdown call that the tray's exit action makes.
				global::com.daltedor.common.ProcessUtils.shutdown();
			}
		}
	}
}
