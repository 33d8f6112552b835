/*
 * Attaches listeners to workbench menus when the menu extension provider reports the environment
 * as extensible. If there is a main menu, it extends both the sidebar view menu and the main
 * menu's file, view and edit menus; if there is none, it takes the standalone path instead. Each
 * added listener is recorded against the menu manager it was added to, and each injected submenu
 * id against its parent manager, so disposeInternal can detach and remove them in one pass. On
 * every showing, the sidebar view menu listener replaces some entries with CancelableAction
 * wrappers, which ask the sidebar model for permission before running the wrapped action. The same
 * listener also shows or hides the send-usage-log entry according to the usage log setting.
 */
using System;


namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public partial class MenuExtender : com.daltedor.common.DisposableBase
	{
		/// <summary>
		/// Logger named after the Java class name of MenuExtender, obtained through IKVM's type
		/// mapping; shared by all instances and also handed to the mnemonics manager.
		/// </summary>
		private static java.util.logging.Logger Log;

		/// <summary>
		/// Keys are listener instances and values are the menu managers they were added to, so
		/// unregisterAllListeners can call removeMenuListener on the right manager. Putting the
		/// same listener twice keeps a single entry.
		/// </summary>
		private java.util.Hashtable _registeredMenuListeneres;

		private SideBarViewPart _sidebar;

		/// <summary>
		/// Keys are injected submenu ids and values are the parent managers holding them;
		/// unregisterAllMenus removes each id from its parent.
		/// </summary>
		private java.util.Hashtable _registedMenuManagers;

		/// <summary>
		/// Contribution items that setUnvisibleMenus hides during dispose.
		/// </summary>
		private java.util.ArrayList _menus;

		static MenuExtender()
		{
			// Runs once, before any instance or static member is used, so Log is available in
			// every method.
			global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender.Log = global::java.util.logging.Logger.getLogger(global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender).TypeHandle).getName());
		}

		public MenuExtender(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar)
			: base()
		{
			_registeredMenuListeneres = new global::java.util.Hashtable();
			_registedMenuManagers = new global::java.util.Hashtable();
			_menus = new global::java.util.ArrayList();
			_sidebar = sidebar;
			// With no provider, or a provider that is not extensible, both tables stay empty and
			// dispose has nothing to undo.
			global::com.daltedor.sharepoint.sidebar.extensions.MenuExtensionProvider menuProvider = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getMenuExtensionProvider();
			if (menuProvider == null || !menuProvider.isExtensible())
			{
				return;
			}
			// A null main menu selects the standalone path; otherwise both the view's own menu and
			// the main menu bar are extended.
			if (menuProvider.getMainMenu() == null)
			{
				updateStandaloneMenu(menuProvider);
			}
			else
			{
				updateSidebarMenu();
				updateNotesMenu(menuProvider);
			}
		}

		private void updateNotesMenu(global::com.daltedor.sharepoint.sidebar.extensions.MenuExtensionProvider menuProvider)
		{
			// Each main-menu path is looked up independently, so a missing file, view or edit menu
			// only skips that one listener.
			global::org.eclipse.jface.action.IMenuManager fileMenuManager = menuProvider.getMainMenu().findMenuUsingPath("file");
			if (fileMenuManager != null)
			{
				MenuExtender.FileMenuListener fileMenuChanged = new MenuExtender.FileMenuListener(this);
				// Passing false keeps the menu's existing items between showings; the listener
				// adjusts them instead of rebuilding them.
				ExtendMenu(fileMenuManager, fileMenuChanged, false);
			}
			global::org.eclipse.jface.action.IMenuManager viewMenuManager = menuProvider.getMainMenu().findMenuUsingPath("com.ibm.rcp.ui.viewmenu");
			if (viewMenuManager != null)
			{
				MenuExtender.ViewMenuListener viewMenuChanged = new MenuExtender.ViewMenuListener(this);
				ExtendMenu(viewMenuManager, viewMenuChanged, false);
			}
			global::org.eclipse.jface.action.IMenuManager editMenuManager = menuProvider.getMainMenu().findMenuUsingPath("edit");
			if (editMenuManager != null)
			{
				MenuExtender.EditMenuListener editMenuChanged = new MenuExtender.EditMenuListener(this);
				ExtendMenu(editMenuManager, editMenuChanged, false);
			}
		}

		/// <summary>
		/// Calling setRemoveAllWhenShown(true) makes JFace empty the menu before every
		/// menuAboutToShow, so the listener must refill it; false leaves contents in place. A null
		/// manager registers nothing.
		/// </summary>
		private void ExtendMenu(global::org.eclipse.jface.action.IMenuManager mgr, global::org.eclipse.jface.action.IMenuListener listener, bool removeAll)
		{
			if (mgr != null)
			{
				mgr.setRemoveAllWhenShown(removeAll);
				mgr.addMenuListener(listener);
				_registeredMenuListeneres.put(listener, mgr);
			}
		}

		/// <summary>
		/// Defaults to remove-all, which suits injected menus that are rebuilt on each showing.
		/// </summary>
		private void ExtendMenu(global::org.eclipse.jface.action.IMenuManager mgr, global::org.eclipse.jface.action.IMenuListener listener)
		{
			ExtendMenu(mgr, listener, true);
		}

		private void updateSidebarMenu()
		{
			// Adds the listener without touching the remove-all flag, so the view menu's entries
			// persist and are modified in place on each showing.
			global::org.eclipse.jface.action.IMenuManager main = _sidebar.getViewSite().getActionBars().getMenuManager();
			global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender.SidebarMenuListener menuChanged = new MenuExtender.SidebarMenuListener(this);
			main.addMenuListener(menuChanged);
			_registeredMenuListeneres.put(menuChanged, main);
		}

		/// <summary>
		/// Resolves a submenu that sits wrapped in a SubContributionItem and returns the wrapped
		/// manager. Returns null if the id is absent, the item is not such a wrapper, or the
		/// wrapped item is not a menu manager.
		/// </summary>
		private global::org.eclipse.jface.action.IMenuManager findSubMenuManager(global::org.eclipse.jface.action.IMenuManager menuMgr, string subMenuName)
		{
			global::org.eclipse.jface.action.SubContributionItem sci = findSubContributionItem(menuMgr, subMenuName);
			if (sci == null)
			{
				return null;
			}
			global::org.eclipse.jface.action.IContributionItem innerItem = sci.getInnerItem();
			if (innerItem == null || !(innerItem is global::org.eclipse.jface.action.IMenuManager))
			{
				return null;
			}
			return (global::org.eclipse.jface.action.IMenuManager)innerItem;
		}

		private global::org.eclipse.jface.action.SubContributionItem findSubContributionItem(global::org.eclipse.jface.action.IMenuManager menuMgr, string subMenuName)
		{
			if (menuMgr == null)
			{
				return null;
			}
			// find looks the item up by its contribution id.
			global::org.eclipse.jface.action.IContributionItem findItem = ((global::org.eclipse.jface.action.IContributionManager)menuMgr).find(subMenuName);
			if (findItem == null || !(findItem is global::org.eclipse.jface.action.SubContributionItem))
			{
				return null;
			}
			return (global::org.eclipse.jface.action.SubContributionItem)findItem;
		}

		/// <summary>
		/// Unlike findSubMenuManager, this matches only a direct MenuManager child and does not
		/// unwrap SubContributionItems.
		/// </summary>
		private global::org.eclipse.jface.action.MenuManager findSubMenu(global::org.eclipse.jface.action.IMenuManager menuMgr, string subMenuName)
		{
			if (menuMgr == null)
			{
				return null;
			}
			global::org.eclipse.jface.action.IContributionItem findItem = ((global::org.eclipse.jface.action.IContributionManager)menuMgr).find(subMenuName);
			if (findItem == null || !(findItem is global::org.eclipse.jface.action.MenuManager))
			{
				return null;
			}
			return (global::org.eclipse.jface.action.MenuManager)findItem;
		}

		/// <summary>
		/// Returns early if the id is already present, so repeated calls never add a duplicate
		/// submenu.
		/// </summary>
		private void createDynamicMenu(global::org.eclipse.jface.action.IMenuManager mgr, string injectedMenuId, string injectedMenuName, string injectedMenuLocation, global::org.eclipse.jface.action.IMenuListener menuListner)
		{
			if (((global::org.eclipse.jface.action.IContributionManager)mgr).find(injectedMenuId) != null)
			{
				return;
			}
			// The new submenu is seeded with a NoneApplicableAction placeholder, appended to the
			// group named by injectedMenuLocation, and registered with remove-all so its listener
			// rebuilds it on each showing.
			global::org.eclipse.jface.action.MenuManager menu = new global::org.eclipse.jface.action.MenuManager(injectedMenuName, injectedMenuId);
			NoneApplicableAction noAppAction = new NoneApplicableAction(this, global::com.daltedor.sharepoint.sidebar.SideBarMessages.NoneApplicable);
			((global::org.eclipse.jface.action.IContributionManager)menu).add(noAppAction);
			((global::org.eclipse.jface.action.IContributionManager)mgr).appendToGroup(injectedMenuLocation, menu);
			ExtendMenu(menu, menuListner);
			// Recorded so unregisterAllMenus can remove the submenu from this parent on dispose.
			_registedMenuManagers.put(injectedMenuId, mgr);
		}

		/// <summary>
		/// Passes labels to a MnemonicsManager in item order: the text of actions wrapped in
		/// ActionSetContributionItems, and the menu text of direct submenus. Other item kinds are
		/// skipped, and a null manager does nothing.
		/// </summary>
		private void checkMnemonics(global::org.eclipse.jface.action.IMenuManager mgr)
		{
			if (mgr == null)
			{
				return;
			}
			global::org.eclipse.jface.action.IContributionItem[] items = ((global::org.eclipse.jface.action.IContributionManager)mgr).getItems();
			global::org.eclipse.ui.views.markers.MnemonicsManager markersMnemonicsManager = new global::org.eclipse.ui.views.markers.MnemonicsManager(MenuExtender.Log);
			for (int i = 0; i < items.Length; i++)
			{
				global::org.eclipse.jface.action.IContributionItem item = items[i];
				if (item is global::org.eclipse.ui.@internal.ActionSetContributionItem)
				{
					global::org.eclipse.ui.@internal.ActionSetContributionItem actSetItem = (global::org.eclipse.ui.@internal.ActionSetContributionItem)item;
					// ActionSetContributionItem is a SubContributionItem, so the real action item
					// is reached through getInnerItem.
					global::org.eclipse.jface.action.IContributionItem actionItem = ((global::org.eclipse.jface.action.SubContributionItem)actSetItem).getInnerItem();
					if (actionItem != null && actionItem is global::org.eclipse.jface.action.ActionContributionItem)
					{
						global::org.eclipse.jface.action.ActionContributionItem act = (global::org.eclipse.jface.action.ActionContributionItem)actionItem;
						global::org.eclipse.jface.action.IAction iact = act.getAction();
						if (iact != null)
						{
							markersMnemonicsManager.assign(iact.getText());
						}
					}
				}
				// This is a separate if rather than an else, so both checks run on every item.
				if (item is global::org.eclipse.jface.action.MenuManager)
				{
					global::org.eclipse.jface.action.MenuManager menuManager = (global::org.eclipse.jface.action.MenuManager)item;
					markersMnemonicsManager.assign(menuManager.getMenuText());
				}
			}
		}

		/// <summary>
		/// Finds the panels submenu and marks as checked the entry whose id or text equals the
		/// sidebar's server type display name, wrapping that entry if needed.
		/// </summary>
		private void updateSidebarPanelsMenu(global::org.eclipse.jface.action.IMenuManager menuMgr)
		{
			global::org.eclipse.jface.action.MenuManager sidebarpanelsmenu = findSubMenu(menuMgr, "com.ibm.rcp.ui.sidebarpanelsmenu");
			if (sidebarpanelsmenu == null)
			{
				return;
			}
			string serverType = _sidebar.getServerTypeDisplayName();
			setActionCancelable(sidebarpanelsmenu, serverType, true);
		}

		/// <summary>
		/// If the matched action already carries menuName as its id, only its checked state is set.
		/// Otherwise it is replaced at the same index by a CancelableAction with that id. For
		/// example, an entry matched by text at index 2 is swapped for a wrapper at index 2; on the
		/// next showing, getActionIndex finds the wrapper by id and only setChecked runs, so
		/// entries are never wrapped twice.
		/// </summary>
		private void setActionCancelable(global::org.eclipse.jface.action.MenuManager menuManager, string menuName, bool @checked)
		{
			int actIndex = getActionIndex(menuManager, menuName);
			if (actIndex == -1)
			{
				return;
			}
			global::org.eclipse.jface.action.IContributionItem[] items = ((global::org.eclipse.jface.action.ContributionManager)menuManager).getItems();
			// The cast holds because getActionIndex only returns indices of ActionContributionItem
			// entries.
			global::org.eclipse.jface.action.ActionContributionItem aci = (global::org.eclipse.jface.action.ActionContributionItem)items[actIndex];
			if (aci == null)
			{
				return;
			}
			global::org.eclipse.jface.action.IAction superAct = aci.getAction();
			if (superAct == null)
			{
				return;
			}
			if (superAct.getId() != null && superAct.getId().Equals(menuName))
			{
				superAct.setChecked(@checked);
				return;
			}
			((global::org.eclipse.jface.action.ContributionManager)menuManager).remove(aci);
			// The wrapper's text is menuName itself, not the original action's label.
			CancelableAction @override = new CancelableAction(this, menuName, aci);
			@override.setChecked(@checked);
			@override.setId(menuName);
			((global::org.eclipse.jface.action.ContributionManager)menuManager).insert(actIndex, new global::org.eclipse.jface.action.ActionContributionItem(@override));
		}

		/// <summary>
		/// Returns the first index whose action has an id or text equal to menuName, compared with
		/// nullEquals. The index counts every item, including non-action items, so it indexes the
		/// getItems array directly. On no match it logs a warning and returns -1.
		/// </summary>
		private int getActionIndex(global::org.eclipse.jface.action.MenuManager menuManager, string menuName)
		{
			global::org.eclipse.jface.action.IContributionItem[] items = ((global::org.eclipse.jface.action.ContributionManager)menuManager).getItems();
			for (int i = 0; i < items.Length; i++)
			{
				if (!(items[i] is global::org.eclipse.jface.action.ActionContributionItem))
				{
					continue;
				}
				global::org.eclipse.jface.action.ActionContributionItem actItem = (global::org.eclipse.jface.action.ActionContributionItem)items[i];
				global::org.eclipse.jface.action.IAction act = actItem.getAction();
				if (act == null)
				{
					continue;
				}
				if (global::com.daltedor.common.JTextUtil.nullEquals(act.getId(), menuName) || global::com.daltedor.common.JTextUtil.nullEquals(act.getText(), menuName))
				{
					return i;
				}
			}
			MenuExtender.Log.warning("Not found menu: " + menuName);
			return -1;
		}

		/// <summary>
		/// Removes each listener from its recorded manager, then clears the table after the
		/// enumeration has finished.
		/// </summary>
		private void unregisterAllListeners()
		{
			global::java.util.Enumeration keysEnum = _registeredMenuListeneres.keys();
			while (keysEnum.hasMoreElements())
			{
				global::org.eclipse.jface.action.IMenuListener listener = (global::org.eclipse.jface.action.IMenuListener)keysEnum.nextElement();
				global::org.eclipse.jface.action.IMenuManager menu = (global::org.eclipse.jface.action.IMenuManager)_registeredMenuListeneres.get(listener);
				menu.removeMenuListener(listener);
			}
			_registeredMenuListeneres.clear();
		}

		/// <summary>
		/// Removes each injected submenu by id from the parent manager it was appended to.
		/// </summary>
		private void unregisterAllMenus()
		{
			global::java.util.Enumeration keysEnum = _registedMenuManagers.keys();
			while (keysEnum.hasMoreElements())
			{
				string injectedMenuId = (string)keysEnum.nextElement();
				global::org.eclipse.jface.action.IMenuManager menu = (global::org.eclipse.jface.action.IMenuManager)_registedMenuManagers.get(injectedMenuId);
				((global::org.eclipse.jface.action.IContributionManager)menu).remove(injectedMenuId);
			}
			_registedMenuManagers.clear();
		}

		private void setUnvisibleMenus()
		{
			for (int i = 0; i < _menus.size(); i++)
			{
				global::org.eclipse.jface.action.IContributionItem contributionItem = (global::org.eclipse.jface.action.IContributionItem)_menus.get(i);
				contributionItem.setVisible(false);
			}
		}

		/// <summary>
		/// A missing action is logged as severe and left unchanged.
		/// </summary>
		private void setActionVisible(global::org.eclipse.jface.action.MenuManager menuManager, string menuName)
		{
			global::org.eclipse.jface.action.ActionContributionItem aci = getActionContributionItem(menuManager, menuName);
			if (aci == null)
			{
				MenuExtender.Log.severe("Action not found: " + menuName);
				return;
			}
			aci.setVisible(true);
		}

		private void setActionInvisible(global::org.eclipse.jface.action.MenuManager menuManager, string menuName)
		{
			global::org.eclipse.jface.action.ActionContributionItem aci = getActionContributionItem(menuManager, menuName);
			if (aci == null)
			{
				MenuExtender.Log.severe("Action not found: " + menuName);
				return;
			}
			aci.setVisible(false);
		}

		/// <summary>
		/// Combines getActionIndex with a fresh getItems call; null means no matching action was
		/// found.
		/// </summary>
		private global::org.eclipse.jface.action.ActionContributionItem getActionContributionItem(global::org.eclipse.jface.action.MenuManager menuManager, string menuName)
		{
			int actionIndex = getActionIndex(menuManager, menuName);
			if (actionIndex == -1)
			{
				return null;
			}
			global::org.eclipse.jface.action.IContributionItem[] items = ((global::org.eclipse.jface.action.ContributionManager)menuManager).getItems();
			return (global::org.eclipse.jface.action.ActionContributionItem)items[actionIndex];
		}

		/// <summary>
		/// Reports false once the sidebar view part has been disposed.
		/// </summary>
		private bool checkStatus()
		{
			if (_sidebar.isDisposed())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fails when the sidebar has been released by dispose, has been disposed itself, or has no
		/// model yet.
		/// </summary>
		private bool verifyForSidebarState()
		{
			if (_sidebar == null || _sidebar.isDisposed() || _sidebar.getModel() == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The sidebar reference is cleared first, so a CancelableAction run after dispose fails
		/// verifyForSidebarState instead of reaching the model. Listeners are detached next, then
		/// injected submenus are removed and tracked items hidden.
		/// </summary>
		protected internal override void disposeInternal()
		{
			_sidebar = null;
			unregisterAllListeners();
			unregisterAllMenus();
			setUnvisibleMenus();
		}

		/// <summary>
		/// Keeps the entry's visibility in step with UsageLogManager.enabled() each time it is
		/// called.
		/// </summary>
		private void setSendUsageLogActionAbility(global::org.eclipse.jface.action.MenuManager menuManager, string menuName)
		{
			if (global::com.daltedor.sharepoint.sidebar.logging.UsageLogManager.enabled())
			{
				setActionVisible(menuManager, menuName);
			}
			else
			{
				setActionInvisible(menuManager, menuName);
			}
		}

		internal partial class FileMenuListener : global::java.lang.Object, global::org.eclipse.jface.action.IMenuListener
		{
			/// <summary>
			/// Back reference used to reach the extender's private helpers and its sidebar.
			/// </summary>
			internal global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender _owner;

			internal FileMenuListener(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender owner)
				: base()
			{
				_owner = owner;
			}
		}

		internal partial class ViewMenuListener : global::java.lang.Object, global::org.eclipse.jface.action.IMenuListener
		{
			internal global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender _owner;

			internal ViewMenuListener(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender owner)
				: base()
			{
				_owner = owner;
			}
		}

		internal class EditMenuListener : global::java.lang.Object, global::org.eclipse.jface.action.IMenuListener
		{
			internal global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender _owner;

			internal EditMenuListener(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender owner)
				: base()
			{
				_owner = owner;
			}

			/// <summary>
			/// Looks up the wrapped submenu under the edit menu on every showing and passes it to
			/// checkMnemonics; if the submenu is absent, the listener returns without changes.
			/// </summary>
			public virtual void menuAboutToShow(global::org.eclipse.jface.action.IMenuManager menuMgr)
			{
				global::org.eclipse.jface.action.IMenuManager toolsMgr = _owner.findSubMenuManager(menuMgr, "com_daltedor_sharepoint_editmenu");
				if (toolsMgr == null)
				{
					return;
				}
				_owner.checkMnemonics(toolsMgr);
			}
		}

		/// <summary>
		/// Placeholder item whose text is the NoneApplicable message; it is added when a dynamic
		/// menu is created.
		/// </summary>
		internal class NoneApplicableAction : global::org.eclipse.jface.action.Action
		{
			internal global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender _owner;

			internal NoneApplicableAction(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender owner, string text)
				: base(text)
			{
				_owner = owner;
			}
		}

		internal class CancelableAction : global::org.eclipse.jface.action.Action
		{
			internal global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender _owner;

			/// <summary>
			/// The replaced menu item; its action is what run finally invokes.
			/// </summary>
			private global::org.eclipse.jface.action.ActionContributionItem _originalItem;

			internal CancelableAction(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender owner, string text, global::org.eclipse.jface.action.ActionContributionItem originalItem)
				: base(text)
			{
				_owner = owner;
				_originalItem = originalItem;
			}

			/// <summary>
			/// Runs the wrapped action only when the sidebar state checks pass and the model's
			/// onOperationStart(16) returns true; a false result cancels silently.
			/// </summary>
			public override void run()
			{
				if (!_owner.verifyForSidebarState())
				{
					return;
				}
				if (!_owner._sidebar.getModel().onOperationStart(16))
				{
					return;
				}
				_originalItem.getAction().run();
			}
		}

		internal class SidebarMenuListener : global::java.lang.Object, global::org.eclipse.jface.action.IMenuListener
		{
			internal global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender _owner;

			internal SidebarMenuListener(global::com.daltedor.sharepoint.sidebar.toolkit.MenuExtender owner)
				: base()
			{
				_owner = owner;
			}

			/// <summary>
			/// On every showing, the close and float entries are wrapped (or, if already wrapped,
			/// updated) and left unchecked, and the usage-log entry is shown or hidden. The cast is
			/// needed because the helpers take the concrete MenuManager type.
			/// </summary>
			public virtual void menuAboutToShow(global::org.eclipse.jface.action.IMenuManager manager)
			{
				_owner.setActionCancelable((global::org.eclipse.jface.action.MenuManager)manager, "CLOSE_ACTION", false);
				_owner.setActionCancelable((global::org.eclipse.jface.action.MenuManager)manager, "FLOAT_ACTION", false);
				_owner.setSendUsageLogActionAbility((global::org.eclipse.jface.action.MenuManager)manager, "com.daltedor.sharepoint.sidebar.internal.actions.1.SendUsageLog");
			}
		}
	}
}
