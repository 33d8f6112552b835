/*
 * Opens the edit dialog for one registered site. The action is enabled only when
 * canEditOrDeleteSites holds and exactly one item is selected. doRun looks up the site
 * configuration by the item's full URL and passes it, with the sidebar's dialog shell, to
 * AddSiteDialog.editSiteAndUpdate.
 */
using IKVM.Attributes;
using System;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    public abstract partial class SiteItemsActions {
        [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
            (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Update" },
            "item", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "RegisteredSite" }
        })]
        public class EditSite : SiteItemsActions {

            [Throws(new string[] {
                "java.lang.Throwable"
            })]
            [LineNumberTable(92)]
            protected internal override void doRun() {
                // The configuration is looked up again through SiteHelper by URL instead of being
                // read from the view item; when the action is enabled, index 0 is the only item.
                AddSiteDialog.editSiteAndUpdate(_sidebar.getDialogsShell(), SiteHelper.findSiteConfiguration(_items[0].getFullUrl()), false);
            }

            [LineNumberTable(95)]
            public override ImageDescriptor getImageDescriptor() {
                return FabricImages.EDIT_SITE.getDescriptor();
            }

            [LineNumberTable(98)]
            public override bool isEnabled() {
                // Example: two editable sites pass canEditOrDeleteSites but fail the length test,
                // so editing is offered for one site at a time.
                return canEditOrDeleteSites() && _items.Length == 1;
            }

            [LineNumberTable(89)]
            public EditSite(SideBarViewPart sidebar, params BaseViewItem[] items)
                : base(sidebar, SideBarMessages.Edit, "delete", items) {
            }
        }
    }
}
