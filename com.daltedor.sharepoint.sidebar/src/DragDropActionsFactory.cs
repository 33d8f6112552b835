/*
 * Picks the secondary drag-and-drop action for a sidebar view item. Group-by items get a
 * GroupByDropAction, and document items get a DocumentOverrideAction bound to the sidebar. Any
 * other item, including null, yields null, so callers must handle a null result.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar
{
    public class DragDropActionsFactory : global::java.lang.Object
    {
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(9)]
        public DragDropActionsFactory()
        {
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 139, 98, 105, 116, 105, 117 })]
        public static ISecondaryDragDropAction create(SideBarViewPart sidebar, BaseViewItem item)
        {
            if (item is GroupByViewItem)
            {
                return new GroupByDropAction((GroupByViewItem)item);
            }
            if (item is DocumentItem)
            {
                return new DocumentOverrideAction(sidebar, (DocumentItem)item);
            }
            return null;
        }
    }
}
