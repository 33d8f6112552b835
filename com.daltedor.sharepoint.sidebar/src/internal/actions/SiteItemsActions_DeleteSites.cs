/*
 * Removes the selected registered sites after the user confirms. doRun gathers the item names and
 * shows a yes/no dialog built from them. On confirmation it removes each site configuration
 * through the configuration provider with change events switched off. It then updates the social
 * server if needed and turns events back on in a finally block. Enablement reuses
 * canEditOrDeleteSites, so when the action is enabled every item is a SiteConfigViewItem with a
 * configuration that is writable, not OneDrive and not offline. The attribute marks this as the
 * Delete action for registered sites.
 */
using IKVM.Attributes;
using System;
using IKVM.Runtime;
using java.lang;
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    public abstract partial class SiteItemsActions {
        [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
            (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "name", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "DeleteItems" },
            "type", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Delete" },
            "item", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "RegisteredSite" },
            "marketing", true
        })]
        public class DeleteSites : SiteItemsActions {

            [LineNumberTable(105)]
            public DeleteSites(SideBarViewPart sidebar, params BaseViewItem[] items)
                : base(sidebar, SideBarMessages.MenuRemove, "delete", items) {
            }

            [Signature("(Ljava/util/List<Ljava/lang/String;>;)Z")]
            [LineNumberTable(new byte[] {
                159, 108, 66, 108, 131, 113, 59, 130,
                103, 117
            })]
            private bool confirmRemoveSite(List /* <String> */ sites) {
                // A null or empty name list returns false without showing a dialog, so nothing is
                // removed.
                if (sites == null || sites.size() == 0) {
                    return false;
                }
                string message;
                // A single name is formatted into the singular message; two or more names get the
                // fixed plural message, which lists no names.
                if (sites.size() <= 1) {
                    message = JTextUtil.format(SideBarMessages.AreYouSureDeleteSite, new object[] {
                        sites.get(0)
                    });
                }
                else {
                    message = SideBarMessages.AreYouSureDeleteSites;
                }
                var title = SideBarMessages.DeleteSiteTitle;
                var msgDialog = JUIUtil.getYesNoMsgDialog(title, message, MessageDialog.ERROR, _sidebar.getDialogsShell());
                // Confirmation counts only when the dialog returns index 0, the first button of
                // the yes/no dialog.
                return ((MessageDialog)msgDialog).open() == 0;
            }

            [Throws(new string[] {
                "java.lang.Throwable"
            })]
            [LineNumberTable(new byte[] {
                159, 114, 66, 103, 116, 47, 169, 120,
                104, 137, 121, 111, 10, 205, 173, 105,
                36, 163
            })]
            protected internal override void doRun() {
                var arraylist = new ArrayList();
                var array = _items;
                int n = array.Length;
                for (int i = 0; i < n; i++) {
                    var accessibleItem = array[i];
                    // The names are collected one per item, in selection order, to build the
                    // confirmation message.
                    arraylist.add(accessibleItem.getName());
                }
                if (_items != null && confirmRemoveSite(arraylist)) {
                    var configurationProvider = ExtensionsHelper.getConfigurationProvider();
                    // Change events stay off during the batch of removals; the finally block turns
                    // them back on even if a removal throws.
                    configurationProvider.setChangeEventsEnabled(false);
                    try {
                        for (int j = 0; j < n; j++) {
                            var iAccessibleItem = array[j];
                            // The cast relies on the enablement rule that every item is a
                            // SiteConfigViewItem.
                            var siteConfiguration = ((SiteConfigViewItem)iAccessibleItem).getConfiguration();
                            configurationProvider.removeSiteConfiguration(siteConfiguration);
                        }
                        // Runs once after all removals rather than once per site.
                        configurationProvider.updateSocialServerIfNeeded();
                    }
                    finally {
                        configurationProvider.setChangeEventsEnabled(true);
                    }
                }
            }

            [LineNumberTable(108)]
            public override ImageDescriptor getImageDescriptor() {
                return FabricImages.REMOVE_SITE.getDescriptor();
            }

            [LineNumberTable(132)]
            public override bool isEnabled() {
                return canEditOrDeleteSites();
            }
        }
    }
}
