using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.actions
{
    /// <summary>
    /// Context-menu entry of a registered site: opens the picker of the site collections found
    /// under it, and the chosen ones are added to the sites list.
    /// </summary>
    [ActionInformation(name = ActionInformation.ActionNames.__Enum.AddItems, type = ActionInformation.ActionType.__Enum.Create)]
    public class AddSiteCollectionsAction : @internal.actions.SidebarItemAction
    {
        public AddSiteCollectionsAction(SideBarViewPart sidebar, BaseViewItem item)
            : this(sidebar, SideBarMessages.AddSiteCollectionsAction, item)
        {
        }

        protected AddSiteCollectionsAction(SideBarViewPart sidebar, string name, BaseViewItem item)
            : base(sidebar, name, "new", item)
        {
        }

        protected internal override bool isSingleHandled()
        {
            return _item is SiteConfigViewItem;
        }

        protected internal override void doRun()
        {
            new FavoriteItemsPicker(_sidebar.getDialogsShell(), ((SiteConfigViewItem)_item).getConfiguration(), FavoriteItemsPicker.FavoriteType.SharePoint).open();
        }

        /// <summary>
        /// The same for Microsoft Teams: opens the picker of the teams to show.
        /// </summary>
        public class Teams : AddSiteCollectionsAction
        {
            public Teams(SideBarViewPart sidebar, BaseViewItem item)
                : base(sidebar, SideBarMessages.AddTeamsAction, item)
            {
            }

            protected internal override bool isSingleHandled()
            {
                return _item is AllOffice365TeamsViewItem;
            }

            protected internal override void doRun()
            {
                new FavoriteItemsPicker(_sidebar.getDialogsShell()).open();
            }
        }
    }
}
