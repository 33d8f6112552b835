/*
 * Builds a favorites drop-down menu that can nest. Actions that expose sub-actions become
 * cascading menu items, each backed by a new FavoritesAction over that sub-provider. Any other
 * action is added by the base class's normal menu building.
 */
using com.daltedor.sharepoint.sidebar.actions;
using ikvm.@internal;
using org.eclipse.jface.action;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public class FavoritesAction : DropMenuExtProviderAction
    {
        public FavoritesAction(com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider provider) : base(0, provider)
        {
            
        }
        
        protected internal override
                void
         addMenuAction(DropMenuSingleButtonActionBase.ExtendedWidget extWidget, IAction action, IAction[] allActions)
        {
            if (((object)action is ISubActions))
            {
                ISubActions subActions = (ISubActions)(object)action;
                // Style 64 is SWT.CASCADE, which lets the item carry a submenu.
                MenuItem menuItem = (MenuItem)(object)createMenuItem(64);
                menuItem.setText(subActions.getText());
                menuItem.setImage(subActions.getImage());
                // A new FavoritesAction is built for each nested provider, so the menu depth
                // follows the nesting of the providers.
                FavoritesAction subMenuAction = new FavoritesAction(subActions.getActionsProvider());
                menuItem.setMenu(subMenuAction.getMenu((Menu)(object)extWidget));
                // A disabled sub-action still appears in the menu, only greyed out, and its
                // submenu is still built.
                if (!subActions.isEnabled())
                {
                    menuItem.setEnabled(false);
                }
            }
            else
            {
                base.addMenuAction(extWidget, action, allActions);
            }
            return ;
        }
    }

}
