/*
 * Supplies accessible names for the items of an SWT Tree. The constructor registers the adapter as
 * the tree's accessible listener. When the accessibility layer asks for a name by child id,
 * getItem resolves that id to a TreeItem and the subclass's getText produces the text. The id is
 * compared with the item handle cast to int, so _idMap remembers each full handle that matched.
 * Later lookups can then reach items that are neither under the cursor nor selected.
 */
namespace com.daltedor.common
{
    /// <summary>
    /// An accessible adapter for a Tree that resolves items from their handle ids, remembering them in a Map.
    /// </summary>
    public abstract class TreeAccessibleAdapter : org.eclipse.swt.accessibility.AccessibleAdapter
    {
        internal org.eclipse.swt.widgets.Tree _treeWidget;
        [global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/Integer;Lorg/eclipse/swt/internal/LONG;>;")]
        private global::java.util.Map _idMap;

        protected internal abstract string getText(org.eclipse.swt.widgets.TreeItem ti);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 130, 110, 126, 131 })]
        private bool itemMatchesId(org.eclipse.swt.widgets.TreeItem item, int id)
        {
            // The match is made on the handle truncated to int, because that is the form of the id
            // the event carries.
            if (item != null && (int)item.handle == id)
            {
                // The full handle is stored under the truncated id. The last branch of getItem can
                // then rebuild the real handle for this id.
                _idMap.put(java.lang.Integer.valueOf(id), new org.eclipse.swt.@internal.LONG(item.handle));

                return true;
            }

            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 131, 66, 119, 110, 107, 99, 123, 108, 4, 204, 
            106, 116, 121
        })]
        private org.eclipse.swt.widgets.TreeItem getItem(int childID)
        {
            // Tree.getItem(Point) takes control-relative coordinates, so the screen cursor
            // position is converted first.
            org.eclipse.swt.graphics.Point cursorLocation = _treeWidget.toControl(org.eclipse.swt.widgets.Display.getDefault().getCursorLocation());

            // This is null when the cursor is not over an item. itemMatchesId rejects null, so the
            // search moves on to the selection.
            org.eclipse.swt.widgets.TreeItem treeItem = _treeWidget.getItem(cursorLocation);

            if (itemMatchesId(treeItem, childID))
            {
                return treeItem;
            }

            // Selected items are the second candidate, for example when the item is reached by
            // keyboard and not by pointer.
            var selection = _treeWidget.getSelection();
            var length = selection.Length;

            for (int i = 0; i < length; i++)
            {
                var treeItem2 = selection[i];

                if (itemMatchesId(treeItem2, childID))
                {
                    return treeItem2;
                }
            }

            // With nothing cached, the id itself is used as the handle. This only finds the item
            // if the handle fits in an int.
            org.eclipse.swt.@internal.LONG handle = new org.eclipse.swt.@internal.LONG(childID);

            // A handle cached by an earlier match overrides the id, which restores any bits lost
            // in the cast.
            if (_idMap.containsKey(java.lang.Integer.valueOf(childID)))
            {
                handle = (org.eclipse.swt.@internal.LONG)_idMap.get(java.lang.Integer.valueOf(childID));
            }

            return (org.eclipse.swt.widgets.TreeItem)_treeWidget.getDisplay().findWidget(_treeWidget, handle.value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 9, 204, 104, 116 })]
        protected internal TreeAccessibleAdapter(org.eclipse.swt.widgets.Tree tree)
        {
            // The map is created before the listener is registered, so getItem never sees it
            // unset.
            _idMap = new java.util.HashMap();
            _tree = tree;
            _tree.getAccessible().addAccessibleListener(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 66, 110, 100, 110 })]
        public override void getName(org.eclipse.swt.accessibility.AccessibleEvent e)
        {
            org.eclipse.swt.widgets.TreeItem item = getItem(e.childID);

            // With no resolved item, e.result is left as the caller set it.
            if (item != null)
            {
                e.result = getText(item);
            }
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 162, 108 })]
        public override void getDescription(org.eclipse.swt.accessibility.AccessibleEvent e)
        {
            // Every child gets an empty description.
            e.result = "";
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Final)]
        protected internal org.eclipse.swt.widgets.Tree _tree
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _treeWidget;
            }
            [global::IKVM.Attributes.HideFromJava]
            private set
            {
                _treeWidget = value;
            }
        }
    }
}
