/*
 * Wraps one view item as the target of a sidebar action. The constructor stores the item behind
 * the _item property. It registers the item for tracking when the action's information reports the
 * cly item type. It sets the display text when a non-empty name is given. The typed accessors test
 * the stored item against DocumentItem or ViewItem and return it cast, or null when the type does
 * not match. Enablement needs a non-null item and a true result from the isSingleHandled hook.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    public abstract class SidebarItemAction : SidebarAction {

        /// <summary>
        /// Backing field for the _item property; in this class only the constructor writes it,
        /// through the property's private setter.
        /// </summary>
        internal com.daltedor.sharepoint.view.BaseViewItem currentItem;

        /// <summary>
        /// Makes sure the class is initialized.
        /// </summary>
        internal static void ClassInit() {
        }

        [LineNumberTable(38)]
        protected internal bool isDocument() {
            return _item is com.daltedor.sharepoint.view.DocumentItem;
        }

        [LineNumberTable(53)]
        protected internal bool isViewItem() {
            return _item is com.daltedor.sharepoint.view.ViewItem;
        }

        [LineNumberTable(63)]
        protected internal virtual bool isSingleHandled() {
            // Default hook that accepts every item; a subclass that returns false disables the
            // action through isEnabled even when an item is present.
            return true;
        }

        [LineNumberTable(new byte[] {
            159, 137, 162, 107, 105, 115, 106, 105,
            106
        })]
        public SidebarItemAction(SideBarViewPart sidebar, string name, string menuGroup, com.daltedor.sharepoint.view.BaseViewItem item)
            : base(sidebar, menuGroup) {

            _item = item;
            // Only actions whose information reports the cly item type register the item for
            // tracking; others just store it.
            if (getInfo().itemType == com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.cly) {
                trackItem(item);
            }
            if (JTextUtil.notEmpty(name)) {
                setText(name);
            }
        }

        [LineNumberTable(new byte[] {
            159, 138, 130, 113
        })]
        public SidebarItemAction(SideBarViewPart sidebar, string menuGroup, com.daltedor.sharepoint.view.BaseViewItem item)
            : this(sidebar, "", menuGroup, item) {
        }

        [LineNumberTable(33)]
        protected internal com.daltedor.sharepoint.view.DocumentItem getDocument() {
            return isDocument() ? ((com.daltedor.sharepoint.view.DocumentItem)_item) : null;
        }

        [LineNumberTable(43)]
        public override com.daltedor.sharepoint.view.ViewItem[] getViewItems() {
            // A null item, or one that is not a ViewItem, yields null rather than an empty array;
            // otherwise asArray wraps the single item.
            return isViewItem() ? ((com.daltedor.sharepoint.view.ViewItem)_item).asArray() : null;
        }

        [LineNumberTable(48)]
        public com.daltedor.sharepoint.view.ViewItem getViewItem() {
            return isViewItem() ? ((com.daltedor.sharepoint.view.ViewItem)_item) : null;
        }

        [LineNumberTable(58)]
        public sealed override bool isEnabled() {
            // This method is sealed, so subclasses change enablement only through isSingleHandled;
            // a null item always disables the action.
            return _item != null && isSingleHandled();
        }

        [Modifiers(Modifiers.Protected|Modifiers.Final)]
        protected internal com.daltedor.sharepoint.view.BaseViewItem _item {
            [HideFromJava]
            get {
                return currentItem;
            }
            [HideFromJava]
            private set {
                currentItem = value;
            }
        }
    }
}
