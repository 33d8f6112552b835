/*
 * Abstract base for sidebar copy actions over several accessible items, filed under the "copy"
 * category and able to appear as a context submenu entry with its own icon and label. Subclasses
 * call testSetAccelerator so that only the variant matching the drag-and-drop setting gets the
 * keyboard shortcut.
 */
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public abstract class BaseCopyAction : SidebarItemsAction, ContextMenuAction.Sub
    {
        /// <summary>
        /// Makes sure the class is initialized.
        /// </summary>
        internal static void ClassInit()
        {
        }

        public BaseCopyAction(SideBarViewPart sidebar, string name, IAccessibleItem[] items)
            : base(sidebar, name, "copy", items)
        {
        }

        public BaseCopyAction(SideBarViewPart sidebar, IAccessibleItem[] items)
            : this(sidebar, "", items)
        {
        }

        protected internal virtual void testSetAccelerator(bool copyDocuments)
        {
            // The shortcut is set only when copyDocuments equals the DragFilesInsteadOfLinks
            // setting: with the setting true, a call with true sets it and a call with false
            // leaves it unset.
            if (((BaseConfigurationElement)DNDConfiguration.DragFilesInsteadOfLinks).isTrue() == copyDocuments)
            {
                setAccelerator(262211);
            }
        }

        public virtual org.eclipse.jface.resource.ImageDescriptor getSubMenuDescriptor()
        {
            return
                com.daltedor.common.FabricImages
                .COPY.getDescriptor(com.daltedor.common.ImgType.General);
        }

        public virtual string getSubMenuDisplayName()
        {
            return SideBarMessages.Copy;
        }

        public override bool isEnabled()
        {
            // Both checks must pass: every view item must satisfy the isFalsePred test on
            // library.IsVirtualLibrary, and ViewItem.itemsHaveAccessUrl must accept the current
            // items.
            if (com.daltedor.common.collections.JColl.areAll(getViewItems(),
                com.daltedor.common.collections.IPropertiesPred.isFalsePred(
                    "library.IsVirtualLibrary")) && ViewItem.itemsHaveAccessUrl(this.currentItems))
                return true;
            else
                return false;
        }
    }
}
