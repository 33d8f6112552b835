/*
 * Shared base for actions on registered sites; it adds a check for whether the selected items may
 * be edited or deleted. The check passes only when the base enablement holds and each item is a
 * SiteConfigViewItem. That item's configuration must exist and must not be read-only, a OneDrive
 * site or on an offline server type.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public abstract partial class SiteItemsActions : SidebarItemsAction
    {
        [LineNumberTable(new byte[]
        {
            159,
            131,
            66,
            139,
            115,
            105,
            99,
            110,
            101,
            106,
            106,
            107,
            227,
            56,
            236,
            74
        })]
        protected internal virtual bool canEditOrDeleteSites()
        {
            // An empty item array fails the base check here, so the loop below always sees at
            // least one item.
            if (!base.isEnabled())
            {
                return false;
            }
            IAccessibleItem[] items = _items;
            int n = items.Length;
            for (int i = 0; i < n; i++)
            {
                var accessibleItem = items[i];
                // A single item of another kind, such as the all-sites node, rejects the whole
                // selection.
                if (!(accessibleItem is com.daltedor.sharepoint.view.SiteConfigViewItem))
                {
                    return false;
                }
                var siteConfiguration = ((com.daltedor.sharepoint.view.SiteConfigViewItem)accessibleItem).getConfiguration();
                if (siteConfiguration == null || siteConfiguration.isReadOnly() ||
                    siteConfiguration.isAnyOneDriveSite() || isOfflineLocation(siteConfiguration))
                {
                    return false;
                }
            }
            return true;
        }

        [LineNumberTable(61)]
        protected internal virtual bool isOfflineLocation(ISiteConfiguration cfg)
        {
            // A null configuration counts as not offline; SiteHelper decides offline status from
            // the server type alone.
            return cfg != null && SiteHelper.isOffline(cfg.getServerType());
        }

        [LineNumberTable(new byte[]
        {
            159,
            133,
            162,
            110
        })]
        public SiteItemsActions(SideBarViewPart sidebar, string name, string menuGroup, IAccessibleItem[] items)
            : base(sidebar, name, menuGroup, items)
        {
        }
    }
}
