/*
 * Builds an Outlook connection request for a SharePoint folder in the sidebar and passes it to
 * ShellExecute.connectToOutlook. It is offered only in embedded-window mode, when the application
 * configuration enables it and the item's content node is a Folder. doRun splits the item's URL
 * into site URL and site-relative path and encodes each value; for a FolderItem it splits the path
 * again into library root and subfolder.
 */
using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [ActionInformation(new object[] {
        (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "type", new object[] {
            (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Update"
        }, "item", new object[] {
            (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Outlook"
        }})]
    public class ConnectToOutlookAction : SidebarItemAction
    {
        public ConnectToOutlookAction(SideBarViewPart sidebar, ViewItem item)
            : base(sidebar, SideBarMessages.ConnectToOutlook, "connect", item)
        {
        }

        protected internal override bool isSingleHandled()
        {
            if (JUIUtil.EMBEDDED_WINDOW &&
                com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.
                    getApplicationConfiguration().getConnectToOutlookEnabled() &&
                getViewItem().getContentNode() is Folder)
                return true;
            else
                return false;
        }

        protected internal override void doRun()
        {
            ViewItem viewItem = getViewItem();
            string type = "1.1";
            string destination = "documents";
            string action = "add-folder";
            // The trailing slash is removed so that Substring(siteUrl.Length) yields a path
            // starting with a slash, e.g. site /sites/a and full URL /sites/a/Docs/Sub give the
            // path /Docs/Sub/ once a trailing slash is appended.
            string siteUrl =
                JFileUtil.removeTrailingSlash(viewItem.getSiteUrlFromSP());
            string path =
                JFileUtil.appendTrailingSlash(viewItem.getFullUrl().Substring(
                    siteUrl.Length));
            string encodedWebUrl =
                JFileUtil.encodeUrlForStssync(siteUrl);
            string encodedFolderdUrl =
                JFileUtil.encodeUrlForStssync(path);
            // The library id gets plain URL encoding, while the other values use the stssync
            // encoding.
            string encodeUrl =
                JFileUtil.encodeUrl(viewItem.getLibrary().getId());
            string encodedWebName =
                JFileUtil.encodeUrlForStssync(viewItem.getSite().getName());
            string encodedWebDisplayName =
                JFileUtil.encodeUrlForStssync(viewItem.getLibrary().getName());
            // These stay empty for items that are not a FolderItem.
            string folderUrl = "";
            string folderId = "";
            if (viewItem is FolderItem)
            {
                // Searching from index 1 skips the leading slash, so for /Docs/Sub/ slashIndex is
                // 5, giving the library part /Docs/ and the folder part /Sub.
                int slashIndex =
                    path.IndexOf("/", 1, StringComparison.Ordinal);
                encodedFolderdUrl =
                    JFileUtil.encodeUrlForStssync(path.Substring(0, slashIndex + 1));
                folderUrl =
                    JFileUtil.encodeUrlForStssync(
                        JFileUtil.removeTrailingSlash(path.Substring(slashIndex)));
                folderId =
                    viewItem.getId();
            }
            ShellExecute.connectToOutlook(type, destination, action,
                encodedWebUrl, encodeUrl, encodedWebName, encodedWebDisplayName,
                encodedFolderdUrl, "", folderUrl, folderId);
        }
    }
}
