/*
 * Implements a JFace action that, when run, opens a drop-down menu beneath the item that fired it,
 * listing the actions from an IActionsProvider. initMenuManager walks the provided actions and
 * emits items and separators through a MenuInitializer. WidgetMenuInitializer routes them to
 * addMenuAction, which builds SWT items via the subclass's createMenuItem, while
 * MenuManagerInitializer adds them to a JFace IMenuManager. Selecting an item runs its action and
 * then updates checked states according to currentMenuStyle and isMultiSelect. Disposal is guarded
 * by a flag and forwarded once to disposeInternal, and DisposingContributionItem disposes the
 * action together with its contribution item.
 */
using System;
using System.Collections.Generic;

namespace com.daltedor.sharepoint.sidebar.actions
{
	public abstract class DropMenuSingleButtonActionBase : global::org.eclipse.jface.action.Action, global::com.daltedor.common.Disposable, global::org.eclipse.ui.services.IDisposable
	{
		internal class WidgetMenuInitializer : global::System.Object, DropMenuSingleButtonActionBase.MenuInitializer
		{
			
			internal global::com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase owner;
			
			
			private global::com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.ExtendedWidget widget;
			
			
			internal WidgetMenuInitializer(DropMenuSingleButtonActionBase ownerAction, DropMenuSingleButtonActionBase.ExtendedWidget extWidget)
			{
				owner = ownerAction;
				widget = extWidget;
			}
			
			
			public virtual void  addMenuSeparator()
			{
				owner.addMenuSeparator();
			}
			
			
			public virtual void  addMenuItem(global::org.eclipse.jface.action.IAction action, global::org.eclipse.jface.action.IAction[] allActions)
			{
				owner.addMenuAction(widget, action, allActions);
			}
		}
		
		internal class MenuItemSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
		{
			
			
			internal DropMenuSingleButtonActionBase owner;
			
			
			private DropMenuSingleButtonActionBase.ExtendedItem item;
			
			
			private global::org.eclipse.jface.action.IAction action;
			
			
			private global::org.eclipse.jface.action.IAction[] allActions;
			
			
			internal MenuItemSelectionListener(DropMenuSingleButtonActionBase ownerAction, DropMenuSingleButtonActionBase.ExtendedItem menuItem, global::org.eclipse.jface.action.IAction selectedAction, global::org.eclipse.jface.action.IAction[] actions)
			{
				owner = ownerAction;
				item = menuItem;
				action = selectedAction;
				allActions = actions;
			}
			
			
			
			public override void  widgetSelected(global::org.eclipse.swt.events.SelectionEvent event_Renamed)
			{
				// SWT radio items also report a selection event when they are deselected; ignoring
				// the deselected item keeps the action from running twice per click.
				if (owner.currentMenuStyle == org.eclipse.swt.SWT.RADIO && !item.getSelection())
				{
					return ;
				}
				action.run();
				// Only check and radio menus track checked state; any other menu style stops after
				// running the action.
				if (owner.currentMenuStyle != org.eclipse.swt.SWT.RADIO && owner.currentMenuStyle != org.eclipse.swt.SWT.CHECK)
				{
					return ;
				}
				if (owner.isMultiSelect())
				{
					// Multi-select toggles just this action. Single-select clears every action in
					// allActions and then checks the chosen one, so choosing the second of three
					// leaves only it checked.
					action.setChecked(!action.isChecked());
				}
				else
				{
					for (int i = 0; i < allActions.Length; i++)
					{
						allActions[i].setChecked(false);
					}
					action.setChecked(true);
				}
			}
		}
		
		internal class MenuManagerInitializer : global::System.Object, DropMenuSingleButtonActionBase.MenuInitializer
		{
			
			private global::org.eclipse.jface.action.IMenuManager menuManager;
			
			
			internal MenuManagerInitializer(global::org.eclipse.jface.action.IMenuManager manager)
			{
				menuManager = manager;
			}
			
			
			public virtual void  addMenuSeparator()
			{
				menuManager.@add(new global::org.eclipse.jface.action.Separator());
			}
			
			
			public virtual void  addMenuItem(global::org.eclipse.jface.action.IAction action, global::org.eclipse.jface.action.IAction[] allActions)
			{
				menuManager.@add(action);
			}
		}
		
		internal class DisposingContributionItem : global::org.eclipse.jface.action.ActionContributionItem
		{
			
			internal DropMenuSingleButtonActionBase owner;
			
			
			internal DisposingContributionItem(DropMenuSingleButtonActionBase ownerAction, global::org.eclipse.jface.action.IAction a) : base(a)
			{
				owner = ownerAction;
			}
			
			
			public override void  dispose()
			{
				// Disposing the contribution item also disposes the owning action, so the menu is
				// released with the item that shows it.
				owner.dispose();
				base.dispose();
			}
		}
		
		public class ActionsProviderAdapter : global::System.Object, DropMenuSingleButtonActionBase.IActionsProvider
		{
			private global::org.eclipse.jface.action.IAction[] _actions;
			private global::java.lang.Integer[] _seps;
			
			public ActionsProviderAdapter(params global::org.eclipse.jface.action.IAction[] actions) : this(new global::java.lang.Integer[0], actions)
			{
			}
			
			/// <summary>
			/// Each entry in seps is an action index after which a separator follows;
			/// initMenuManager applies them.
			/// </summary>
			public ActionsProviderAdapter(global::java.lang.Integer[] seps, params global::org.eclipse.jface.action.IAction[] actions)
			{
				_actions = actions;
				_seps = seps;
			}
            
			
			/// <summary>
			/// seps must hold java.lang.Integer elements and actions IAction elements for the typed
			/// array conversions to succeed.
			/// </summary>
			public ActionsProviderAdapter(global::java.util.List seps, global::java.util.List actions) : this((global::java.lang.Integer[]) seps.toArray(new global::java.lang.Integer[seps.size()]), (global::org.eclipse.jface.action.IAction[]) actions.toArray(new global::org.eclipse.jface.action.IAction[actions.size()]))
			{
			}
            
			public virtual global::java.lang.Integer[] getSeparatorIndexes()
			{
				return _seps;
			}
            
			public virtual global::org.eclipse.jface.action.IAction[] provideActions()
			{
				return _actions;
			}
		}
		
		public interface ExtendedItem
		{
			
			global::org.eclipse.swt.widgets.Item getAsItem();
            
			
			void setEnabled(bool b);
            
			
			void setSelection(bool b);
            
			
			void addSelectionListener(global::org.eclipse.swt.events.SelectionListener sl);
            
			
			bool getSelection();
            
			
			bool isEnabled();
		}
		
		public interface ExtendedWidget
		{
			
			void setDefaultItem(DropMenuSingleButtonActionBase.ExtendedItem dmsbabei);
            
			
			void setLocation(global::org.eclipse.swt.graphics.Point p);
            
			
			void setVisible(bool b);
            
			
			global::org.eclipse.swt.widgets.Widget getAsWidget();
            
			
			bool getVisible();
		}
		
		public interface IActionsProvider
		{
			
			global::java.lang.Integer[] getSeparatorIndexes();
			
			
			global::org.eclipse.jface.action.IAction[] provideActions();
		}
		
		public interface MenuInitializer
		{
			
			void addMenuSeparator();
			
			
			void addMenuItem(global::org.eclipse.jface.action.IAction ia, global::org.eclipse.jface.action.IAction[] iaarr);
		}
		/// <summary>
		/// The menu style doubles as the style of every created item and decides how a selection
		/// updates checked states; it is set by the constructor.
		/// </summary>
		internal int currentMenuStyle;
		
		private DropMenuSingleButtonActionBase.IActionsProvider _actionsProvider;
		
		private bool _isDisposed;
		
		
		protected internal abstract DropMenuSingleButtonActionBase.ExtendedItem createMenuItem(int i);
		
		
		protected internal abstract DropMenuSingleButtonActionBase.ExtendedWidget createDropdown(global::org.eclipse.swt.widgets.Control c);
		
		
		protected internal abstract void  addMenuSeparator();
		
		public static void  initMenuManager(DropMenuSingleButtonActionBase.MenuInitializer manager, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider)
		{
			global::org.eclipse.jface.action.IAction[] actions = actionsProvider.provideActions();
			// Indexes are matched as boxed Integer values through List.contains, so the order and
			// duplicates of the separator array do not matter.
			global::java.util.List l = global::java.util.Arrays.asList((object[]) actionsProvider.getSeparatorIndexes());
			bool lastActionSeparator = false;
			bool notEmpty = false;
			// With no actions the loop never runs and nothing is added.
			for (int i = 0; i < actions.Length; i++)
			{
				global::org.eclipse.jface.action.IAction action = actions[i];
				// A separator is emitted before item i only when i-1 is a separator index and an
				// item precedes it, so a separator never leads or trails the menu. For example,
				// seps {1} with four actions gives items 0, 1, separator, 2, 3; a separator index
				// of 3 would add nothing.
				if (notEmpty && lastActionSeparator)
				{
					manager.addMenuSeparator();
				}
				lastActionSeparator = l.contains(global::java.lang.Integer.valueOf(i));
				manager.addMenuItem(action, actions);
				notEmpty = true;
			}
		}

		protected internal int _menuStyle
		{
			
			get
			{
				return currentMenuStyle;
			}
			
			private set
			{
				currentMenuStyle = value;
			}
		}

		// The menu style again; check and radio menus need the extra image column.
		protected internal int cns
		{
			get
			{
				return currentMenuStyle;
			}
		}

		protected internal virtual void disposeInternal()
		{
		}
		
		
		public DropMenuSingleButtonActionBase(int actionStyle, int menuStyle, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider) : base("", actionStyle)
		{
			{
				currentMenuStyle = menuStyle;
				_actionsProvider = actionsProvider;
			}
		}
		
		public virtual DropMenuSingleButtonActionBase.IActionsProvider getActionsProvider()
		{
			return _actionsProvider;
		}
		
		
		protected internal virtual void initMenu(DropMenuSingleButtonActionBase.ExtendedWidget extWidget)
		{
			// A disabled action leaves the dropdown empty, though the caller has already created
			// the widget itself.
			if (!isEnabled())
			{
				return ;
			}
			DropMenuSingleButtonActionBase.initMenuManager(new DropMenuSingleButtonActionBase.WidgetMenuInitializer(this, extWidget), _actionsProvider);
		}
		
		
		protected internal virtual void addMenuAction(DropMenuSingleButtonActionBase.ExtendedWidget extWidget, global::org.eclipse.jface.action.IAction action, global::org.eclipse.jface.action.IAction[] allActions)
		{
			// Items take the menu style, so a CHECK menu yields check items whose selection
			// mirrors action.isChecked().
			DropMenuSingleButtonActionBase.ExtendedItem menuItem = createMenuItem(currentMenuStyle);
			global::org.eclipse.swt.widgets.Item item = menuItem.getAsItem();
			menuItem.setEnabled(action.isEnabled());
			item.setText(action.getText());
			menuItem.setSelection(action.isChecked());
			// Only in NONE or RADIO menus does a checked action become the menu's default item; in
			// a check menu the state appears through the item's selection instead.
			if (currentMenuStyle == org.eclipse.swt.SWT.NONE || currentMenuStyle == org.eclipse.swt.SWT.RADIO)
				if (action.isChecked())
				{
					extWidget.setDefaultItem(menuItem);
				}
			if (action.getImageDescriptor() != null)
			{
				// createImage allocates a new image on every call, so the item and its image are
				// handed to JUIUtil.ensureDisposed.
				item.setImage(action.getImageDescriptor().createImage());
				global::com.daltedor.common.JUIUtil.ensureDisposed(item, item.getImage());
			}
			// The listener captures this action and the whole array so that a single-select click
			// can uncheck the sibling actions.
			menuItem.addSelectionListener(new DropMenuSingleButtonActionBase.MenuItemSelectionListener(this, menuItem, action, allActions));
		}
		
		
		public static void  initMenuManager(global::org.eclipse.jface.action.IMenuManager manager, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider)
		{
			DropMenuSingleButtonActionBase.initMenuManager(new DropMenuSingleButtonActionBase.MenuManagerInitializer(manager), actionsProvider);
		}
		
		
		protected internal virtual bool isMultiSelect()
		{
			// Returning true toggles each item independently; an override returning false switches
			// selection handling to single-select.
			return true;
		}
		
		
		public  override void  runWithEvent(global::org.eclipse.swt.widgets.Event event_Renamed)
		{
			global::com.daltedor.sharepoint.sidebar.extensions.SWTControlProvider provider = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getSWTControlProvider();
			global::com.daltedor.sharepoint.sidebar.extensions.SWTControlProvider.ItemInformation info = provider.getItemForDropMenu(event_Renamed);
			global::org.eclipse.swt.graphics.Rectangle r = info.bounds;
			// createDropdown builds and fills a fresh menu on the item's control.
			DropMenuSingleButtonActionBase.ExtendedWidget w = createDropdown(info.control);
			// Places the menu at the item's bottom-left corner. For example, bounds x=10, y=5,
			// height=20 open it at parent point (10, 25), converted to screen coordinates by the
			// parent control.
			w.setLocation(((global::org.eclipse.swt.widgets.Control) info.control.getParent()).toDisplay(new global::org.eclipse.swt.graphics.Point(r.x, r.y + r.height)));
			w.setVisible(true);
		}
		
		public virtual global::org.eclipse.jface.action.ActionContributionItem createContributionItem()
		{
			return new DropMenuSingleButtonActionBase.DisposingContributionItem(this, this);
		}
		
		public virtual bool isDisposed()
		{
			return _isDisposed;
		}
		
		public void  dispose()
		{
			// Repeated calls return early, so disposeInternal runs at most once even when several
			// owners call dispose.
			if (_isDisposed)
			{
				return ;
			}
			_isDisposed = true;
			disposeInternal();
		}
	}
}
