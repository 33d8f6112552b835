using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// Shows items that all have the size ItemSize, one after another in item-index order: top
    /// to bottom in vertical layout; left to right in horizontal layout, or right to left when
    /// RightToLeft is set. It scrolls when the items do not fit. Clicking a child of an item, or
    /// an arrow key on the current item, makes an item current; the current item is marked in its
    /// header.
    /// </summary>
    [DefaultEvent("CurrentItemIndexChanged")]
    public class RepeaterControl : ScrollableControl
    {
        private RepeaterControlLayoutStyles _layoutStyle = RepeaterControlLayoutStyles.Vertical;
        private Size _itemSize = new Size(150, 50);
        private bool _itemHeaderVisible = true;
        private int _itemHeaderSize = 15;
        private Color _selectionColor = SystemColors.Highlight;
        private int _currentItemIndex = -1;

        public event EventHandler CurrentItemIndexChanged;

        public RepeaterControl()
        {
            AutoScroll = true;
        }

        public RepeaterControlLayoutStyles LayoutStyle
        {
            get { return _layoutStyle; }
            set
            {
                _layoutStyle = value;
                PerformLayout();
                RefreshItemFrames();
            }
        }

        public Size ItemSize
        {
            get { return _itemSize; }
            set
            {
                if (_itemSize == value)
                    return;
                _itemSize = value;
                PerformLayout();
            }
        }

        public bool ItemHeaderVisible
        {
            get { return _itemHeaderVisible; }
            set
            {
                _itemHeaderVisible = value;
                RefreshItemFrames();
            }
        }

        public int ItemHeaderSize
        {
            get { return _itemHeaderSize; }
            set
            {
                _itemHeaderSize = value;
                RefreshItemFrames();
            }
        }

        public Color SelectionColor
        {
            get { return _selectionColor; }
            set
            {
                _selectionColor = value;
                RefreshItemFrames();
            }
        }

        /// <summary>
        /// -1 while no item is current.
        /// </summary>
        public int CurrentItemIndex
        {
            get { return _currentItemIndex; }
            set
            {
                if (value == _currentItemIndex)
                    return;
                RepeaterControlItem previous = CurrentItem;
                _currentItemIndex = value;
                RepeaterControlItem current = CurrentItem;
                RefreshFrame(previous);
                if (current != null)
                {
                    ScrollControlIntoView(current);
                    RefreshFrame(current);
                }
                EventHandler handler = CurrentItemIndexChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public RepeaterControlItem CurrentItem
        {
            get { return Items.FirstOrDefault(item => item.ItemIndex == _currentItemIndex); }
        }

        private System.Collections.Generic.IEnumerable<RepeaterControlItem> Items
        {
            get { return Controls.OfType<RepeaterControlItem>(); }
        }

        /// <summary>
        /// Appends an item showing content, which fills it.
        /// </summary>
        public RepeaterControlItem AddItem(Control content)
        {
            RepeaterControlItem item = new RepeaterControlItem();
            item.SetItemIndex(Controls.Count);
            content.Dock = DockStyle.Fill;
            item.Controls.Add(content);
            item.ChildMouseDown += Item_ChildMouseDown;
            item.KeyDown += Item_KeyDown;
            Controls.Add(item);
            return item;
        }

        internal IRepeaterControlItemTemplate GetItemTemplate(RepeaterControlItem item)
        {
            return item.Controls.Count == 0 ? null : item.Controls[0] as IRepeaterControlItemTemplate;
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new RepeaterControlControlCollection(this);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Point scroll = AutoScrollPosition;
            int count = Controls.Count;
            foreach (RepeaterControlItem item in Items)
            {
                Point location = GetItemLocation(item.ItemIndex, count);
                item.SetBounds(location.X + scroll.X, location.Y + scroll.Y, _itemSize.Width, _itemSize.Height);
            }
            base.OnLayout(levent);
        }

        /// <summary>
        /// The unscrolled place of item index out of count items. Right to left, the first item
        /// takes the right end of the client width, or of all items when they are wider.
        /// </summary>
        private Point GetItemLocation(int index, int count)
        {
            if (_layoutStyle == RepeaterControlLayoutStyles.Vertical)
                return new Point(0, index * _itemSize.Height);
            if (RightToLeft == RightToLeft.Yes)
                return new Point(Math.Max(ClientSize.Width, count * _itemSize.Width) - (index + 1) * _itemSize.Width, 0);
            return new Point(index * _itemSize.Width, 0);
        }

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            PerformLayout();
            RefreshItemFrames();
        }

        private void Item_ChildMouseDown(object sender, MouseEventArgs e)
        {
            CurrentItemIndex = ((RepeaterControlItem)sender).ItemIndex;
        }

        private void Item_KeyDown(object sender, KeyEventArgs e)
        {
            int index = ((RepeaterControlItem)sender).ItemIndex;
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) && index > 0)
                index--;
            else if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Right) && index < Controls.Count - 1)
                index++;
            else
                return;
            CurrentItemIndex = index;
            CurrentItem.Focus();
            e.Handled = true;
        }

        private void RefreshItemFrames()
        {
            foreach (RepeaterControlItem item in Items)
                RefreshFrame(item);
        }

        private static void RefreshFrame(RepeaterControlItem item)
        {
            if (item != null && item.IsHandleCreated)
                item.InvalidateNC();
        }
    }
}
