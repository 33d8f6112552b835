/*
 * Supplies the SWT pop-up menu for a drop-down action. Each getMenu or createDropdown call
 * disposes the previous menu, builds a fresh MenuEx on the given parent and fills it through the
 * base class's initMenu. initMenu calls back into createMenuItem and addMenuSeparator, which add
 * items to currentMenu, so those callbacks work only after a menu has been assigned to it.
 * disposeInternal releases the menu when the action is disposed.
 */
namespace com.daltedor.sharepoint.sidebar.actions
{
	public class DropMenuSingleButtonAction : DropMenuSingleButtonActionBase
	{
		/// <summary>
		/// The one live menu. It is replaced on every getMenu call and read by the item-creating
		/// callbacks, so new items always land in the newest menu.
		/// </summary>
		internal DropMenuSingleButtonAction.MenuEx currentMenu;

		internal class MenuEx : org.eclipse.swt.widgets.Menu, DropMenuSingleButtonActionBase.ExtendedWidget
		{
			
			
			public MenuEx(global::org.eclipse.swt.widgets.Menu parent) : base(parent)
			{
			}
            
			public MenuEx(global::org.eclipse.swt.widgets.Control parent) : base(parent)
			{
			}
            
			/// <summary>
			/// SWT's inherited checkSubclass rejects subclasses outside its own package; this empty
			/// override lets MenuEx extend Menu.
			/// </summary>
			protected internal override void checkSubclass()
			{
				
			}
            
			public virtual global::org.eclipse.swt.widgets.Widget getAsWidget()
			{
				return this;
			}
            
			public virtual void setDefaultItem(DropMenuSingleButtonActionBase.ExtendedItem item)
			{
				// The cast requires the item to be an SWT MenuItem, which holds for the MenuItemEx
				// objects returned by createMenuItem.
				base.setDefaultItem((global::org.eclipse.swt.widgets.MenuItem) item);
			}
		}
		
		internal class MenuItemEx : org.eclipse.swt.widgets.MenuItem, DropMenuSingleButtonActionBase.ExtendedItem
		{
			
			
			public MenuItemEx(global::org.eclipse.swt.widgets.Menu parent, int style) : base(parent, style)
			{
			}
			
			
			protected internal override void checkSubclass()
			{
				
			}
            
			public virtual global::org.eclipse.swt.widgets.Item getAsItem()
			{
				return this;
			}
		}
		
		/// <summary>
		/// Menu items are check items (SWT.CHECK) by default.
		/// </summary>
		public DropMenuSingleButtonAction(int actionStyle, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider) : this(actionStyle, org.eclipse.swt.SWT.CHECK, actionsProvider)
		{
		}
		
		public DropMenuSingleButtonAction(int actionStyle, int menuStyle, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider) : base(actionStyle, menuStyle, actionsProvider)
		{
		}
		
		public virtual global::org.eclipse.swt.widgets.Menu getMenu(global::org.eclipse.swt.widgets.Control parent)
		{
			// Disposing the old menu first keeps only one menu alive per action; the new menu is
			// then populated from the actions provider.
			global::com.daltedor.common.JUIUtil.safeDispose((global::org.eclipse.swt.widgets.Widget) currentMenu);
			currentMenu = new DropMenuSingleButtonAction.MenuEx(parent);
			initMenu(currentMenu);
			return currentMenu;
		}
		
		public DropMenuSingleButtonAction(DropMenuSingleButtonActionBase.IActionsProvider actionsProvider) : this(1, actionsProvider)
		{
		}
		
		
		public virtual global::org.eclipse.swt.widgets.Menu getMenu(global::org.eclipse.swt.widgets.Menu parent)
		{
			global::com.daltedor.common.JUIUtil.safeDispose((global::org.eclipse.swt.widgets.Widget) currentMenu);
			currentMenu = new DropMenuSingleButtonAction.MenuEx(parent);
			initMenu(currentMenu);
			return currentMenu;
		}
		
		
		protected internal override DropMenuSingleButtonActionBase.ExtendedWidget createDropdown(global::org.eclipse.swt.widgets.Control parent)
		{
			getMenu(parent);
			return currentMenu;
		}
		
		
		protected internal override void addMenuSeparator()
		{
			// A plain MenuItem is enough for a separator because no selection listener or default
			// item is ever attached to it.
			new global::org.eclipse.swt.widgets.MenuItem((global::org.eclipse.swt.widgets.Menu) currentMenu, global::org.eclipse.swt.SWT.SEPARATOR);
		}
		
		
		protected internal override DropMenuSingleButtonActionBase.ExtendedItem createMenuItem(int itemStyle)
		{
			return new DropMenuSingleButtonAction.MenuItemEx(currentMenu, itemStyle);
		}
		
		
		protected internal override void disposeInternal()
		{
			global::com.daltedor.common.JUIUtil.safeDispose((global::org.eclipse.swt.widgets.Widget) currentMenu);
			currentMenu = null;
		}
		
		protected internal global::org.eclipse.swt.widgets.Menu _menu
		{
			
			get
			{
				return currentMenu;
			}
			
			
			 set
			{
				// The cast throws InvalidCastException for any Menu that is not a MenuEx.
				currentMenu = (DropMenuSingleButtonAction.MenuEx) value;
			}
		}
    }
}
