/*
 * Works out the pixel height of a popup list from the owner's font. One line height is measured
 * once, in the constructor. The total height is a history block, plus one extra line, plus a block
 * of special items.
 */
using com.daltedor.contentlibrary.search;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    class PopupListBoundHelper : java.lang.Object
    {
        private Composite _owner;
        private int _lineHeight;
        private int _width;
        private object[] _historyItems;
        private object[] _specialItems;
        private int _historyHeight;
        private int _speicalItemsHeight;

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 162, 105, 104, 104, 104, 104, 136, 114, 154, 119, 146, 105 })]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PopupListBoundHelper(Composite owner, object[] historyItems, object[] specialItems)
        {
            _owner = owner;
            _width = 0;
            _lineHeight = 0;
            _historyItems = historyItems;
            _specialItems = specialItems;
            GC gc = new GC(_owner);
            // Measured once from the owner's current font. Example: a 11-pixel text extent gives a
            // 15-pixel line, so 3 history items and 2 special items give 49 + 15 + 34 = 98 from
            // getTotalHeight.
            _lineHeight = gc.textExtent("yY", 1).y + 4;
            // Both arrays must be non-null, since their Length is read here. An empty array still
            // yields a 4-pixel block.
            _historyHeight = _historyItems.Length * _lineHeight + 4;
            _speicalItemsHeight = specialItems.Length * _lineHeight + 4;
            // Releases the native graphics context once measuring is done.
            gc.dispose();
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 66, 106, 210, 137 })]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setTotalWidth(int width)
        {
            if (width == _width)
                return;
            new GC(_owner).dispose();
        }

        [global::IKVM.Attributes.LineNumberTable(46)]
        public virtual int getTotalHeight()
        {
            return _historyHeight + _lineHeight + _speicalItemsHeight;
        }
    }
}
