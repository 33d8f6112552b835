/*
 * Shared base for the expand-all and collapse-all actions. It fixes their category string to
 * "view" and enables them only when every tracked item is a container.
 */
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using System;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public abstract class ExpandCollapseAllAction : DocumentsViewerAction
    {
        public ExpandCollapseAllAction(SideBarViewPart sidebar, string name, com.daltedor.sharepoint.view.BaseViewItem[] items) : base(sidebar, name, "view", items)
        {
            
        }
        
        protected internal override
                bool
         isEnabled(com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            // The stored _items field is tested against the container predicate. A single
            // non-container entry disables the action.
            return global::com.daltedor.common.collections.JColl.areAll((object[])(BaseViewItem[])(object)_items, (global::com.daltedor.common.collections.Predicate)new global::com.daltedor.sharepoint.view.ViewItem.PredIsContainerViewItem());
        }
    }

}
