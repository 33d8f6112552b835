// Stand-in for org.eclipse.swt.widgets.TreeItem (a Tree node: children, expanded and checked state, per-column cells).
using System.Collections.Generic;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class TreeItem : Item
    {
        private static long nextHandle = 0x20000;
        /// <summary>The item's id (HTREEITEM in SWT); unique in the process.</summary>
        public long handle = System.Threading.Interlocked.Increment(ref nextHandle);
        internal readonly Tree tree;
        internal readonly TreeItem parentItem;
        internal readonly List<TreeItem> items = new List<TreeItem>();
        internal readonly Cells cells = new Cells();
        internal bool expanded;
        private Color background, foreground;
        private Font font;

        public TreeItem(Tree parent, int style) : this(parent, style, -1) { }

        public TreeItem(Tree parent, int style, int index) : base(parent, style)
        {
            tree = parent;
            Tree.insert(parent.items, this, index);
        }

        public TreeItem(TreeItem parentItem, int style) : this(parentItem, style, -1) { }

        public TreeItem(TreeItem parentItem, int style, int index) : base(checkParent(parentItem), style)
        {
            tree = parentItem.tree;
            this.parentItem = parentItem;
            Tree.insert(parentItem.items, this, index);
        }

        private static TreeItem checkParent(TreeItem item)
        {
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return item;
        }

        internal int depth()
        {
            int d = 0;
            for (var p = parentItem; p != null; p = p.parentItem) d++;
            return d;
        }

        public virtual Tree getParent() { checkWidget(); return tree; }
        public virtual TreeItem getParentItem() { checkWidget(); return parentItem; }

        public virtual TreeItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual TreeItem[] getItems() { checkWidget(); return items.ToArray(); }

        public virtual int indexOf(TreeItem item)
        {
            checkWidget();
            if (item == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return items.IndexOf(item);
        }

        public virtual bool getExpanded() { checkWidget(); return expanded; }
        public virtual void setExpanded(bool expanded) { checkWidget(); this.expanded = expanded; }

        public override string getText() => getText(0);
        public virtual string getText(int index) { checkWidget(); return cells.getText(index); }
        public override void setText(string text) => setText(0, text);

        public virtual void setText(int index, string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            cells.setText(index, text);
            if (index == 0) this.text = text;
        }

        public override Image getImage() => getImage(0);
        public virtual Image getImage(int index) { checkWidget(); return cells.getImage(index); }
        public override void setImage(Image image) => setImage(0, image);

        public virtual void setImage(int index, Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            cells.setImage(index, image);
            if (index == 0) this.image = image;
        }

        public virtual Color getBackground() { checkWidget(); return background ?? tree.getBackground(); }
        public virtual void setBackground(Color color) { checkWidget(); background = color; }
        public virtual Color getForeground() { checkWidget(); return foreground ?? tree.getForeground(); }
        public virtual void setForeground(Color color) { checkWidget(); foreground = color; }
        public virtual Color getForeground(int index) { checkWidget(); return cells.getForeground(index) ?? getForeground(); }
        public virtual Font getFont() { checkWidget(); return font ?? tree.getFont(); }
        public virtual void setFont(Font font) { checkWidget(); this.font = font; }
        public virtual Font getFont(int index) { checkWidget(); return cells.getFont(index) ?? getFont(); }
        public virtual void setFont(int index, Font font) { checkWidget(); cells.setFont(index, font); }

        /// <summary>Row bounds from the item's position among the shown items; empty while an ancestor is collapsed.</summary>
        public virtual Rectangle getBounds() => getBounds(0);

        public virtual Rectangle getBounds(int index)
        {
            checkWidget();
            var visible = tree.visibleItems();
            int row = visible.IndexOf(this);
            if (row < 0) return new Rectangle(0, 0, 0, 0);
            var top = tree.getTopItem();
            row -= top != null ? System.Math.Max(0, visible.IndexOf(top)) : 0;
            int x = 0, w;
            if (tree.columns.Count == 0)
            {
                x = 16 * (depth() + 1);
                w = tree.textSize(text, SWT.DEFAULT).x + (image != null ? image.getBounds().width + 3 : 0);
                if (index != 0) return new Rectangle(0, 0, 0, 0);
            }
            else
            {
                if (index < 0 || index >= tree.columns.Count) return new Rectangle(0, 0, 0, 0);
                foreach (var o in tree.getColumnOrder())
                {
                    if (o == index) break;
                    x += tree.columns[o].getWidth();
                }
                w = tree.columns[index].getWidth();
                if (index == 0) { int indent = 16 * (depth() + 1); x += indent; w = System.Math.Max(0, w - indent); }
            }
            return new Rectangle(x, tree.getHeaderHeight() + row * tree.getItemHeight(), w, tree.getItemHeight());
        }

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
        }

        internal override void releaseParent()
        {
            if (parentItem != null) parentItem.items.Remove(this);
            else tree.items.Remove(this);
            tree.itemDisposed(this);
        }
    }
}
