using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.jface.viewers.@internal
{
    /// <summary>
    /// Per-cell drawing hints kept on a tree item for StyledCellLabelProvider: the style ranges of a column's text
    /// and a horizontal offset for its image.
    /// </summary>
    public class JFaceHelpers : java.lang.Object
    {
        private const string StyleRangesKey = "com.daltedor.common.jface.styleRanges.";
        private const string ImageOffsetKey = "com.daltedor.common.jface.imageOffset.";

        public static void setStyleRanges(TreeItem item, int column, StyleRange[] ranges)
        {
            item.setData(StyleRangesKey + column, ranges);
        }

        public static StyleRange[] getStyleRanges(TreeItem item, int column)
        {
            return item.getData(StyleRangesKey + column) as StyleRange[];
        }

        /// <summary>Moves the column's image by offset pixels (null: no offset).</summary>
        public static void setImageOffset(TreeItem item, int column, java.lang.Integer offset)
        {
            if (item != null) item.setData(ImageOffsetKey + column, offset);
        }

        public static int getImageOffset(TreeItem item, int column)
        {
            return item.getData(ImageOffsetKey + column) is java.lang.Integer offset ? offset.intValue() : 0;
        }
    }
}
