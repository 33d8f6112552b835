/*
 * Finds the TreeItem that a viewer shows for a given element.
 */
namespace com.daltedor.common.jface.viewers.@internal
{
    using global::org.eclipse.swt.widgets;

    public interface IViewerEx
    {
        TreeItem findControlItem(object obj);
    }
}
