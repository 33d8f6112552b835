using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public partial class SharepointLocationPicker
    {
        /// <summary>
        /// Appends one navigate action per site; a non-empty group after earlier actions is set
        /// apart by a separator after the last earlier action.
        /// </summary>
        private void addActionGroup(java.util.List actions, java.util.List separators, java.util.List configs)
        {
            if (configs == null || configs.isEmpty())
                return;
            if (!actions.isEmpty())
                separators.add(java.lang.Integer.valueOf(actions.size() - 1));
            SideBarViewPart sidebar = SideBarViewPart.getActiveSideBarViewPart();
            java.util.Iterator it = configs.iterator();
            while (it.hasNext())
            {
                ISiteConfiguration config = (ISiteConfiguration)it.next();
                actions.add(new SiteActionDecorator(this, SideBarBreadcrumbs.Utils.createNavigateAction(config, sidebar)));
            }
        }

        internal partial class AddSiteDialogAction
        {
            internal AddSiteDialogAction(SharepointLocationPicker picker) : base(SideBarMessages.SitesAddSite)
            {
                _picker = picker;
            }
        }

        internal partial class SiteActionDecorator
        {
            /// <summary>
            /// Shows the navigate action's text and image; choosing it makes its site the picker's
            /// location instead of navigating the sidebar.
            /// </summary>
            internal SiteActionDecorator(SharepointLocationPicker picker, SideBarBreadcrumbs.NavigateAction action)
                : base(action.getText(), action.getImageDescriptor(), action.getSiteConfiguration(), action.sidebar)
            {
                _picker = picker;
                _action = action;
            }
        }
    }
}
