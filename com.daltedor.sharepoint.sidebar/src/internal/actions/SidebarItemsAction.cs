/*
 * Holds a set of accessible items as the target of a sidebar action. The constructor drops null
 * entries with JColl.removeNulls before storing them. It registers the base view items for
 * tracking when the action information reports the cly item type, and sets the text when a name is
 * given. getBaseViewItems and getViewItems narrow the stored array to a more specific element
 * type. They return the array itself when its runtime type already matches, a new copy when every
 * element matches, and null as soon as one element does not. isEnabled requires at least one
 * stored element.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.view;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    public abstract class SidebarItemsAction : SidebarAction {

        internal com.daltedor.sharepoint.view.IAccessibleItem[] currentItems;

        [LineNumberTable(new byte[] {
            159, 132, 98, 118, 109, 115, 105, 3,
            169, 111, 119
        })]
        public virtual com.daltedor.sharepoint.view.BaseViewItem[] getBaseViewItems() {
            // A null array passes through as null; an array whose runtime type already is
            // BaseViewItem[] is returned without copying, so the caller shares it with this
            // action.
            if (_items == null || _items is com.daltedor.sharepoint.view.BaseViewItem[]) {
                return (com.daltedor.sharepoint.view.BaseViewItem[])(object)_items;
            }
            // Example: two BaseViewItem objects held in an IAccessibleItem[] fail the runtime-type
            // test above but pass this loop, so they are copied into a new BaseViewItem[] of
            // length 2.
            IAccessibleItem[] array = _items;
            int i = array.Length;
            for (int j = 0; j < i; j++) {
                IAccessibleItem key = array[j];
                if (!(key is com.daltedor.sharepoint.view.BaseViewItem)) {
                    return null;
                }
            }
            var array2 = new com.daltedor.sharepoint.view.BaseViewItem[_items.Length];
            java.lang.System.arraycopy(_items, 0, array2, 0, _items.Length);
            return array2;
        }

        [LineNumberTable(new byte[] {
            159, 135, 98, 118, 109, 115, 105, 3,
            169, 111, 119
        })]
        public override com.daltedor.sharepoint.view.ViewItem[] getViewItems() {
            // Same scheme as getBaseViewItems, narrowed to ViewItem; a single element of another
            // type makes the whole result null.
            if (_items == null || _items is com.daltedor.sharepoint.view.ViewItem[]) {
                return (com.daltedor.sharepoint.view.ViewItem[])(object)_items;
            }
            IAccessibleItem[] array = _items;
            int i = array.Length;
            for (int j = 0; j < i; j++) {
                IAccessibleItem key = array[j];
                if (!(key is com.daltedor.sharepoint.view.ViewItem)) {
                    return null;
                }
            }
            var array2 = new com.daltedor.sharepoint.view.ViewItem[_items.Length];
            java.lang.System.arraycopy(_items, 0, array2, 0, _items.Length);
            return array2;
        }

        [LineNumberTable(new byte[] {
            159, 138, 162, 107, 115, 115, 110, 105,
            106
        })]
        public SidebarItemsAction(SideBarViewPart sidebar, string name, string menuGroup, IAccessibleItem[] items)
            : base(sidebar, menuGroup) {

            _items = (com.daltedor.sharepoint.view.IAccessibleItem[])JColl.removeNulls(items);
            if (getInfo().itemType == com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.cly) {
                // If any item is not a BaseViewItem, getBaseViewItems returns null, and that null
                // is what trackItem receives.
                trackItem(getBaseViewItems());
            }
            if (JTextUtil.notEmpty(name)) {
                setText(name);
            }
        }

        [LineNumberTable(53)]
        public override bool isEnabled() {
            // Null entries were removed in the constructor, so an input made only of nulls leaves
            // no elements and disables the action.
            return JColl.hasElements(_items);
        }

        [Modifiers(Modifiers.Protected|Modifiers.Final)]
        protected internal com.daltedor.sharepoint.view.IAccessibleItem[] _items {
            [HideFromJava]
            get {
                return currentItems;
            }
            [HideFromJava]
            private set {
                currentItems = value;
            }
        }
    }
}
