/*
 * Sidebar action for editing a document, tagged as an update action on document items.
 * isSingleHandled decides whether the action applies to the current item, and doRun passes that
 * item to the user operations' edit.
 */
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using ikvm.@internal;
using java.util.@logging;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using java.lang;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [ActionInformation(type = ActionInformation.ActionType.__Enum.Update, item = ActionInformation.ItemType.__Enum.Document)]
    public class EditAction : SidebarItemAction
    {
        private static Logger Log;

        public EditAction(SideBarViewPart sidebar, ViewItem item) : base(sidebar, SideBarMessages.Edit, "open", item)
        {
            setImageDescriptor(FabricImages.Edit.getDescriptor(ImgType.General));
            return;
        }

        static EditAction()
        {
            Log = Logger.getLogger(ClassLiteral<EditAction>.Value.getName());
        }

        /// <summary>
        /// Returns false for non-documents and for items that cannot be edited. It also returns
        /// false for custom authentication, for browser authentication when the global setting
        /// disallows editing with it, and for sites whose "site.SupportsUNCEditing" property is
        /// false. Remaining documents are rejected if their lower-cased extension (for example
        /// "DOCX" becomes "docx") maps to the WebDav or NoEdit executer.
        /// </summary>
        protected internal override bool isSingleHandled()
        {
            if (!(getViewItem() is DocumentItem))
            {
                return false;
            }
            DocumentItem documentitem = (DocumentItem)getViewItem();
            if (!documentitem.canEdit() || documentitem.getConfiguration().isCustomAuthentication() || (documentitem.getConfiguration().isBrowserAuthentication() && com.daltedor.configurations.GlobalSitesConfiguration.AllowEditWithBrowserAuthentication.isFalse()) || JTextUtil.isFalse(documentitem.getSite(), "site.SupportsUNCEditing"))
            {
                return false;
            }
            string extension = JTextUtil.toLower(JFileUtil.getFileExtension(documentitem.getPath()));
            return !(SideBarViewPart.supportsExecuter(extension, ShellExecuter.WebDav) || SideBarViewPart.supportsExecuter(extension, ShellExecuter.NoEdit));
        }

        protected internal override void doRun()
        {
            // The cast assumes a DocumentItem, which isSingleHandled checks before allowing the
            // action.
            getUserOperations().edit((DocumentItem)getViewItem());
            return;
        }
    }
}
