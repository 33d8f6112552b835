/*
 * Starts adding a new registered site from the sidebar. The action is enabled only when
 * JColl.getSingleElement of the items is an AllSharePointSitesViewItem. Running it hands the work
 * to the sidebar's addNewSite. The attribute declares it as the Create action for registered sites
 * under the AddItems name.
 */
using IKVM.Attributes;
using System;
using IKVM.Runtime;
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.resource;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    public abstract partial class SiteItemsActions {
        [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
            (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "name", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "AddItems" },
            "type", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Create" },
            "item", new object[] { (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "RegisteredSite" }
        })]
        public class AddNewSite : SiteItemsActions {
            [LineNumberTable(new byte[] {
                159, 124, 66, 113
            })]
            public AddNewSite(SideBarViewPart sidebar, string name, params BaseViewItem[] items)
                : base(sidebar, name, "new", items) {
            }

            [Throws(new string[] {
                "java.lang.Throwable"
            })]
            [LineNumberTable(76)]
            protected internal override void doRun() {
                // The sidebar handles the rest of adding the site; this action passes none of its
                // items along.
                _sidebar.addNewSite();
            }

            [LineNumberTable(79)]
            public override ImageDescriptor getImageDescriptor() {
                return FabricImages.NEW_SITE.getDescriptor(ImgType.General);
            }

            [LineNumberTable(68)]
            public AddNewSite(SideBarViewPart sidebar, params BaseViewItem[] items)
                : this(sidebar, SideBarMessages.SitesComboAddSite, items) {
            }

            [LineNumberTable(82)]
            public override bool isEnabled() {
                // Replaces the base non-empty check entirely, so selecting registered sites or any
                // other item kind disables this action.
                return JColl.getSingleElement(_items) is AllSharePointSitesViewItem;
            }
        }
    }
}
