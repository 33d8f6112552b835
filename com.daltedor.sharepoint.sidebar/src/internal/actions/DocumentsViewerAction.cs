/*
 * Base classes for sidebar actions that act on items in the documents viewer, which is taken once
 * from the sidebar's explorer when the action is built. Whether an action is enabled is decided in
 * layers. In the single-column branch, the viewer's content provider must be a single-column tree
 * provider. The inherited sidebar check must also pass, and then the subclass's rule for the item
 * array. The Single variant further requires exactly one item, which it hands to a per-item check.
 */
using System;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using org.eclipse.jface.viewers;
using BaseSingleColumnTreeProvider = com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.BaseSingleColumnTreeProvider;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public abstract class DocumentsViewerAction : SidebarItemsAction
    {
        [LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			110,
			114
		})]
        public DocumentsViewerAction(SideBarViewPart sidebar, string name, string group, params BaseViewItem[] items) : base(sidebar, name, group, items)
        {
            // The viewer is read once here and kept, so later checks all use this same instance.
            this._viewer = sidebar.getSharepointExplorer().getViewer();
        }

        /// <summary>
        /// Receives getBaseViewItems(); it is only called when the inherited check passes, because
        /// &amp;&amp; stops early.
        /// </summary>
        protected internal abstract bool isEnabled(BaseViewItem[] items);

        [LineNumberTable(23)]
        public override bool isEnabled()
        {
            bool result;
            if (base.isEnabled() && this.isEnabled(this.getBaseViewItems()))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Shared with the nested subclasses, which read its content provider.
        /// </summary>
        protected internal DocumentsViewer _viewer;

        public abstract class SingleColumnAction : DocumentsViewerAction
        {
            /// <summary>
            /// Makes sure the class is initialized.
            /// </summary>
            internal static void fsx()
            {
            }

            [LineNumberTable(37)]
            protected internal virtual BaseSingleColumnTreeProvider getContentProvider()
            {
                // A provider of any other type yields null rather than a cast failure, so callers
                // must test for null.
                return (!(this._viewer.getContentProvider() is BaseSingleColumnTreeProvider)) ? null : ((BaseSingleColumnTreeProvider)this._viewer.getContentProvider());
            }

            [LineNumberTable(new byte[]
			{
				159,
				134,
				66,
				110
			})]
            public SingleColumnAction(SideBarViewPart sidebar, string name, string group, params BaseViewItem[] items) : base(sidebar, name, group, items)
            {
            }

            [LineNumberTable(42)]
            public override bool isEnabled()
            {
                bool result;
                // The provider test comes first, so the item checks never run for a viewer with
                // another provider type.
                if (this.getContentProvider() != null && base.isEnabled())
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }

            public abstract class Single : DocumentsViewerAction.SingleColumnAction
            {
                protected internal abstract bool isEnabled(BaseViewItem item);

                [LineNumberTable(49)]
                protected internal virtual BaseViewItem getSingleItem()
                {
                    // Reads getBaseViewItems() again; through isEnabled() this is the same array
                    // that was checked for a single element.
                    return (BaseViewItem)JColl.getSingleElement(this.getBaseViewItems());
                }

                [LineNumberTable(48)]
                public Single(SideBarViewPart sidebar, string name, string group, params BaseViewItem[] items) : base(sidebar, name, group, items)
                {
                }

                [LineNumberTable(51)]
                protected internal sealed override bool isEnabled(BaseViewItem[] items)
                {
                    bool result;
                    // With zero or two items this returns false without calling the per-item
                    // check.
                    if (JColl.hasSingleElement(items) && this.isEnabled(this.getSingleItem()))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }
        }
    }
}
