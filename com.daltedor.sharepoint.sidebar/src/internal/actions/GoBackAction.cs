/*
 * A back-navigation action with a drop-down of the navigation history. Clicking it calls
 * navigateBack on the sidebar's user operations. As its own menu creator, it builds a fresh
 * history menu from the sidebar each time the drop-down is requested.
 */
using java.lang;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.swt.widgets;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [IKVM.Attributes.Implements(new string[] {"org.eclipse.jface.action.IMenuCreator"})]
    public class GoBackAction : Action, IMenuCreator
    {
    // Holds the most recently created history menu, so it can be disposed before a replacement is
    // built or when the action is disposed.
    private Menu _menu;
    private SideBarViewPart _sidebar;
        public GoBackAction(SideBarViewPart sidebar)
        {
            setMenuCreator((IMenuCreator)this);
            _sidebar = sidebar;
            setAccelerator(16842755);
        }
        
        // The field is nulled after disposing, so a second dispose call does nothing.
        public virtual void dispose()
        {
            if (_menu != null)
            {
                ((Widget)_menu).dispose();
                _menu = null;
            }
        }
        
        public virtual Menu getMenu(Control parent)
        {
            // The previous menu is disposed before a new one is fetched, so repeated openings do
            // not pile up menu widgets. The same applies to the Menu-parent overload below.
            if (_menu != null)
            {
                ((Widget)_menu).dispose();
            }
            _menu = _sidebar.getNavigationHistoryDropMenu(parent);
            return _menu;
        }
        
        public virtual Menu getMenu(Menu parent)
        {
            if (_menu != null)
            {
                ((Widget)_menu).dispose();
            }
            _menu = _sidebar.getNavigationHistoryDropMenu(parent);
            return _menu;
        }
        
        public override void run()
        {
            _sidebar.getUserOperations().navigateBack();
        }
    }

}
