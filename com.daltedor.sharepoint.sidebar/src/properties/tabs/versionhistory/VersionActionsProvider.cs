/*
 * Builds the actions for a version card by registering one VersionInfoActionsProvider made from
 * the card, the document item and the sidebar.
 */
using ikvm.runtime;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
    public class VersionActionsProvider : CardActionsProvider
    {
        public VersionActionsProvider(
            VersionInfoCard card, DocumentItem documentItem,
            SideBarViewPart sidebar)
        {
            addProvider(
                new VersionInfoActionsProvider(card, documentItem, sidebar));
        }
    }
}
